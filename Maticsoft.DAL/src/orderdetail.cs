using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Maticsoft.DBUtility;
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:orderdetail(购物车订单的明细,一行一个项目)
	/// </summary>
	public class orderdetail : DALBase<Maticsoft.Model.orderdetail, int>
	{
		public orderdetail() : base("orderdetail", "Id", "Id")
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Maticsoft.Model.orderdetail model)
		{
			// The insert shares its parameter set with Update, and the extra @Id is not referenced
			// in it.
			string strSql = "insert into orderdetail(Order_id,Teamid,Num,Teamprice,Credit,Carno,Result) values (@Order_id,@Teamid,@Num,@Teamprice,@Credit,@Carno,@Result)";
			DbHelperSQL.ExecuteSql(strSql, Parameters(model));
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.orderdetail model)
		{
			string strSql = "update orderdetail set Order_id=@Order_id,Teamid=@Teamid,Num=@Num,Teamprice=@Teamprice,Credit=@Credit,Carno=@Carno,Result=@Result where Id=@Id";
			DbHelperSQL.ExecuteSql(strSql, Parameters(model));
		}

		private static SqlParameter[] Parameters(Maticsoft.Model.orderdetail model)
		{
			return new SqlParameter[] {
				new SqlParameter("@Order_id", model.Order_id),
				new SqlParameter("@Teamid", model.Teamid),
				new SqlParameter("@Num", model.Num),
				new SqlParameter("@Teamprice", model.Teamprice),
				new SqlParameter("@Credit", model._Credit),
				new SqlParameter("@Carno", model.Carno),
				new SqlParameter("@Result", model.Result),
				new SqlParameter("@Id", model.Id) };
		}

		/// <summary>
		/// 删除一个订单的全部明细
		/// </summary>
		public void DeletebyOrderid(int orderid)
		{
			// Removes every detail row of the order. Nothing happens when there are none.
			DbHelperSQL.ExecuteSql("delete from orderdetail where Order_id=@Order_id", new SqlParameter("@Order_id", orderid));
		}

		/// <summary>
		/// 一个订单的全部明细
		/// </summary>
		public List<Maticsoft.Model.orderdetail> Searchorderdetail(int orderid)
		{
			// The where text carries its own ordering, so details come out in Id order.
			return Models("Order_id=@Order_id order by Id", new SqlParameter("@Order_id", orderid));
		}

		protected override Maticsoft.Model.orderdetail DataRowToModel(DataRow row)
		{
			Maticsoft.Model.orderdetail model = new Maticsoft.Model.orderdetail();
			model.Id = Int(row, "Id");
			model.Order_id = Int(row, "Order_id");
			model.Teamid = Int(row, "Teamid");
			model.Num = Int(row, "Num");
			model.Teamprice = Decimal(row, "Teamprice");
			// The Credit column is read into _Credit.
			model._Credit = Int(row, "Credit");
			model.Carno = row["Carno"].ToString();
			model.Result = row["Result"].ToString();
			return model;
		}

		#endregion  BasicMethod
	}
}
