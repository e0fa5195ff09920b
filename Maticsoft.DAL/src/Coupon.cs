using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;
using System.Collections.Generic;
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Coupon (优惠券)
	/// </summary>
	public class Coupon : DALBase<Maticsoft.Model.Coupon, string>
	{
		/// <summary>
		/// The empty sort order means GetList(PageSize, PageIndex, strWhere) adds no order by, so
		/// any paging order has to come inside the condition. The key is the string Id.
		/// </summary>
		public Coupon() : base("Coupon", "Id", "")
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据(Id 由调用方生成;消费时间由 updatebycid 写入)
		/// </summary>
		public void Add(Maticsoft.Model.Coupon model)
		{
			// Id is not generated by the database, so the caller must supply a new value that fits
			// VarChar(12). IP and Consume_time are not in this column list.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into Coupon(");
			// The column list and the values list below must stay in the same order and have the
			// same length. Both bind by name to the array from Parameters.
			strSql.Append("User_id,Partner_id,Team_id,Order_id,Type,Credit,Secret,Consume,Sms,Expire_time,Create_time,Sms_time,Start_time,Id)");
			strSql.Append(" values (");
			strSql.Append("@User_id,@Partner_id,@Team_id,@Order_id,@Type,@Credit,@Secret,@Consume,@Sms,@Expire_time,@Create_time,@Sms_time,@Start_time,@Id)");
			DbHelperSQL.ExecuteSql(strSql.ToString(), Parameters(model));
		}
		/// <summary>
		/// 更新一条数据(消费时间由 updatebycid 写入)
		/// </summary>
		public void Update(Maticsoft.Model.Coupon model)
		{
			// IP and Consume_time are left out, so a full Update keeps whatever updatebycid last
			// wrote.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Coupon set ");
			strSql.Append("User_id=@User_id,Partner_id=@Partner_id,Team_id=@Team_id,Order_id=@Order_id,Type=@Type,Credit=@Credit,Secret=@Secret,Consume=@Consume,");
			strSql.Append("Sms=@Sms,Expire_time=@Expire_time,Create_time=@Create_time,Sms_time=@Sms_time,Start_time=@Start_time");
			strSql.Append(" where Id=@Id ");
			DbHelperSQL.ExecuteSql(strSql.ToString(), Parameters(model));
		}

		private static SqlParameter[] Parameters(Maticsoft.Model.Coupon model)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Partner_id", SqlDbType.Int,4),
					new SqlParameter("@Team_id", SqlDbType.Int,4),
					new SqlParameter("@Order_id", SqlDbType.Int,4),
					new SqlParameter("@Type", SqlDbType.VarChar,16),
					new SqlParameter("@Credit", SqlDbType.Int,4),
					new SqlParameter("@Secret", SqlDbType.VarChar,16),
					new SqlParameter("@Consume", SqlDbType.Char,1),
					new SqlParameter("@Sms", SqlDbType.Int,4),
					new SqlParameter("@Expire_time", SqlDbType.DateTime),
					new SqlParameter("@Create_time", SqlDbType.DateTime),
					new SqlParameter("@Sms_time", SqlDbType.DateTime),
					new SqlParameter("@Start_time", SqlDbType.DateTime),
					new SqlParameter("@Id", SqlDbType.VarChar,12)};
			parameters[0].Value = model.User_id;
			parameters[1].Value = model.Partner_id;
			parameters[2].Value = model.Team_id;
			parameters[3].Value = model.Order_id;
			parameters[4].Value = model.Type;
			parameters[5].Value = model.Credit;
			parameters[6].Value = model.Secret;
			parameters[7].Value = model.Consume;
			parameters[8].Value = model.Sms;
			parameters[9].Value = model.Expire_time;
			parameters[10].Value = model.Create_time;
			parameters[11].Value = model.Sms_time;
			parameters[12].Value = model.Start_time;
			parameters[13].Value = model.Id;
			return parameters;
		}

		/// <summary>
		/// 消费优惠券:记录消费IP、时间和状态
		/// </summary>
		public void updatebycid(string id, string ip, DateTime consume_time, string consume)
		{
			// Id is declared as VarChar(12) and Consume as Char(1), the same as in Parameters, so
			// both paths match the same rows.
			SqlParameter[] parameters = {
					new SqlParameter("@IP", SqlDbType.VarChar,20),
					new SqlParameter("@Consume_time", SqlDbType.DateTime),
					new SqlParameter("@Consume", SqlDbType.Char,1),
					new SqlParameter("@Id", SqlDbType.VarChar,12)};
			parameters[0].Value = ip;
			parameters[1].Value = consume_time;
			parameters[2].Value = consume;
			parameters[3].Value = id;
			// Only these three columns change. The current Consume value is not checked, so
			// calling this again overwrites the earlier IP and time.
			DbHelperSQL.ExecuteSql("update Coupon set IP=@IP,Consume_time=@Consume_time,Consume=@Consume where Id=@Id", parameters);
		}

		/// <summary>
		/// 得到某团购项目的一张优惠券,没有时为 null
		/// </summary>
		public Maticsoft.Model.Coupon GetCouponTeamid(int teamid)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Team_id", SqlDbType.Int,4)};
			parameters[0].Value = teamid;
			// FirstModel runs "top 1" with no order by. When a team has several coupons, this
			// query does not fix which one is returned.
			return FirstModel("Team_id=@Team_id", parameters);
		}

		/// <summary>
		/// 得到某订单的一张优惠券,没有时为 null
		/// </summary>
		public Maticsoft.Model.Coupon Getorderid(int orderid)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Order_id", SqlDbType.Int,4)};
			parameters[0].Value = orderid;
			// Same "top 1" with no order by: for an order with several coupons, the row returned
			// is not fixed.
			return FirstModel("Order_id=@Order_id", parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		protected override Maticsoft.Model.Coupon DataRowToModel(DataRow row)
		{
			Maticsoft.Model.Coupon model=new Maticsoft.Model.Coupon();
			model.Id=row["Id"].ToString();
			// A NULL column converts to "" through ToString, so each check leaves the model
			// default in place instead of parsing an empty string.
			if(row["User_id"].ToString()!="")
			{
				model.User_id=int.Parse(row["User_id"].ToString());
			}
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
			model.Type=row["Type"].ToString();
			if(row["Credit"].ToString()!="")
			{
				model.Credit=int.Parse(row["Credit"].ToString());
			}
			model.Secret=row["Secret"].ToString();
			model.Consume=row["Consume"].ToString();
			if(row["Sms"].ToString()!="")
			{
				model.Sms=int.Parse(row["Sms"].ToString());
			}
			if(row["Expire_time"].ToString()!="")
			{
				model.Expire_time=DateTime.Parse(row["Expire_time"].ToString());
			}
			// Consume_time is read here even though only updatebycid ever writes it.
			if(row["Consume_time"].ToString()!="")
			{
				model.Consume_time=DateTime.Parse(row["Consume_time"].ToString());
			}
			if(row["Create_time"].ToString()!="")
			{
				model.Create_time=DateTime.Parse(row["Create_time"].ToString());
			}
			if(row["Sms_time"].ToString()!="")
			{
				model.Sms_time=DateTime.Parse(row["Sms_time"].ToString());
			}
			if(row["Start_time"].ToString()!="")
			{
				model.Start_time=DateTime.Parse(row["Start_time"].ToString());
			}
			return model;
		}

		/// <summary>
		/// 分页搜索优惠券
		/// </summary>
		public List<Maticsoft.Model.Coupon> SearchCoupon(int pageSize, int currentPage, string fields,
			string orderString, string whereString, out int count)
		{
			// whereString and orderString go to Page exactly as given. The first table holds the
			// requested page, and count receives the total.
			DataSet ds = DbHelperSQL.Page(pageSize, currentPage, "Coupon", whereString, orderString, fields, out count);
			return DataTableToList(ds.Tables[0]);
		}

		#endregion  BasicMethod
	}
}
