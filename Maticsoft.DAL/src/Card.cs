using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;
using System.Collections.Generic;
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Card (代金券)
	/// </summary>
	public class Card : DALBase<Maticsoft.Model.Card, string>
	{
		public Card() : base("Card", "Id", "")
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据(Id 由调用方生成)
		/// </summary>
		public void Add(Maticsoft.Model.Card model)
		{
			// Id is not generated by the database, so the caller must supply a unique value of at
			// most 16 characters.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into Card(");
			strSql.Append("Code,Partner_id,Team_id,Order_id,Credit,consume,Begin_time,End_time,Id)");
			strSql.Append(" values (");
			strSql.Append("@Code,@Partner_id,@Team_id,@Order_id,@Credit,@consume,@Begin_time,@End_time,@Id)");
			// The parameter set includes @Id, which the insert writes explicitly.
			DbHelperSQL.ExecuteSql(strSql.ToString(), Parameters(model));
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.Card model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Card set ");
			strSql.Append("Code=@Code,Partner_id=@Partner_id,Team_id=@Team_id,Order_id=@Order_id,Credit=@Credit,consume=@consume,Begin_time=@Begin_time,End_time=@End_time");
			// Update matches on @Id, so changing a card's Id through Update is not possible.
			strSql.Append(" where Id=@Id ");
			DbHelperSQL.ExecuteSql(strSql.ToString(), Parameters(model));
		}

		/// <summary>
		/// Add and Update share this array, and values are bound by index. Adding or reordering a
		/// parameter means shifting every index below. SqlParameter cuts strings longer than the
		/// given size: Code at 32, consume at 1, Id at 16.
		/// </summary>
		private static SqlParameter[] Parameters(Maticsoft.Model.Card model)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Code", SqlDbType.VarChar,32),
					new SqlParameter("@Partner_id", SqlDbType.Int,4),
					new SqlParameter("@Team_id", SqlDbType.Int,4),
					new SqlParameter("@Order_id", SqlDbType.Int,4),
					new SqlParameter("@Credit", SqlDbType.Int,4),
					new SqlParameter("@consume", SqlDbType.Char,1),
					new SqlParameter("@Begin_time", SqlDbType.DateTime),
					new SqlParameter("@End_time", SqlDbType.DateTime),
					new SqlParameter("@Id", SqlDbType.VarChar,16)};
			parameters[0].Value = model.Code;
			parameters[1].Value = model.Partner_id;
			parameters[2].Value = model.Team_id;
			parameters[3].Value = model.Order_id;
			parameters[4].Value = model.Credit;
			parameters[5].Value = model.consume;
			parameters[6].Value = model.Begin_time;
			parameters[7].Value = model.End_time;
			parameters[8].Value = model.Id;
			return parameters;
		}

		/// <summary>
		/// 删除全部未消费的代金券
		/// </summary>
		public void DeleteByConsume()
		{
			// This removes every card still marked 'N' across all teams and orders, not just one
			// team's cards.
			DbHelperSQL.ExecuteSql("delete from Card where consume='N'");
		}

		/// <summary>
		/// 得到某订单在某团购项目上使用的代金券,没有时为 null
		/// </summary>
		public Maticsoft.Model.Card GetTeamid(int teamid, int orderid)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Team_id", SqlDbType.Int,4),
					new SqlParameter("@Order_id", SqlDbType.Int,4)};
			parameters[0].Value = teamid;
			parameters[1].Value = orderid;
			// Both values are bound as parameters, so nothing from the caller enters the SQL text.
			return FirstModel("Team_id=@Team_id and Order_id=@Order_id", parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		protected override Maticsoft.Model.Card DataRowToModel(DataRow row)
		{
			Maticsoft.Model.Card model=new Maticsoft.Model.Card();
			model.Id=row["Id"].ToString();
			model.Code=row["Code"].ToString();
			// Empty columns (DBNull) keep the model's default value. Parsing goes through
			// ToString, so a non-numeric value throws FormatException.
			if(row["Partner_id"].ToString()!="")
			{
				model.Partner_id=int.Parse(row["Partner_id"].ToString());
			}
			if(row["Team_id"].ToString()!="")
			{
				model.Team_id=int.Parse(row["Team_id"].ToString());
			}
			if(row["Order_id"].ToString()!="")
			{
				model.Order_id=int.Parse(row["Order_id"].ToString());
			}
			if(row["Credit"].ToString()!="")
			{
				model.Credit=int.Parse(row["Credit"].ToString());
			}
			model.consume=row["consume"].ToString();
			if(row["Begin_time"].ToString()!="")
			{
				// ToString and DateTime.Parse both use the current culture, so the round trip only
				// holds while that culture stays the same.
				model.Begin_time=DateTime.Parse(row["Begin_time"].ToString());
			}
			if(row["End_time"].ToString()!="")
			{
				model.End_time=DateTime.Parse(row["End_time"].ToString());
			}
			return model;
		}

		/// <summary>
		/// 分页搜索代金券
		/// </summary>
		public List<Maticsoft.Model.Card> SearchCard(int pageSize, int currentPage, string fields,
			string orderString, string whereString, out int count)
		{
			// whereString is passed before orderString, the reverse of this method's parameter
			// order.
			DataSet ds = DbHelperSQL.Page(pageSize, currentPage, "Card", whereString, orderString, fields, out count);
			return DataTableToList(ds.Tables[0]);
		}

		#endregion  BasicMethod
	}
}
