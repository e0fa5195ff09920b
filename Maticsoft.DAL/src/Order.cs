using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Maticsoft.DBUtility;
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Order(表 [Order];State 为 unpay/pay/cancel/refund)
	/// </summary>
	public class Order : DALBase<Maticsoft.Model.Order, int>
	{
		/// <summary>
		/// 分页列表新的在前,与调用方 "Id not in(select top N Id from [Order] ... order by Id desc)" 一致
		/// </summary>
		public Order() : base("[Order]", "Id", "Id desc")
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Maticsoft.Model.Order model)
		{
			// Id comes from the identity column and is returned by @@IDENTITY. The @Id parameter
			// in the shared array is unused here.
			string strSql = "insert into [Order](Pay_id,Service,User_id,Admin_id,Team_id,City_id,Card_id,State,Quantity,Realname,Mobile,Zipcode,Address,Express,Express_xx,adminremark,Express_id,Express_no,Price,Money,Origin,Credit,Card,Fare,Remark,Create_time,Pay_time,IP_Address,Result,Fromdomain)"
				+ " values (@Pay_id,@Service,@User_id,@Admin_id,@Team_id,@City_id,@Card_id,@State,@Quantity,@Realname,@Mobile,@Zipcode,@Address,@Express,@Express_xx,@adminremark,@Express_id,@Express_no,@Price,@Money,@Origin,@Credit,@Card,@Fare,@Remark,@Create_time,@Pay_time,@IP_Address,@Result,@Fromdomain);select @@IDENTITY";
			return Convert.ToInt32(DbHelperSQL.GetSingle(strSql, Parameters(model)));
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.Order model)
		{
			string strSql = "update [Order] set Pay_id=@Pay_id,Service=@Service,User_id=@User_id,Admin_id=@Admin_id,Team_id=@Team_id,City_id=@City_id,Card_id=@Card_id,State=@State,Quantity=@Quantity,Realname=@Realname,Mobile=@Mobile,Zipcode=@Zipcode,Address=@Address,Express=@Express,Express_xx=@Express_xx,adminremark=@adminremark,Express_id=@Express_id,Express_no=@Express_no,"
				+ "Price=@Price,Money=@Money,Origin=@Origin,Credit=@Credit,Card=@Card,Fare=@Fare,Remark=@Remark,Create_time=@Create_time,Pay_time=@Pay_time,IP_Address=@IP_Address,Result=@Result,Fromdomain=@Fromdomain where Id=@Id";
			DbHelperSQL.ExecuteSql(strSql, Parameters(model));
		}

		/// <summary>
		/// Parameters bind by name, so their order here does not matter. A member left null (rather
		/// than DBNull) sends no value, and the command then fails.
		/// </summary>
		private static SqlParameter[] Parameters(Maticsoft.Model.Order model)
		{
			return new SqlParameter[] {
				new SqlParameter("@Pay_id", model.Pay_id),
				new SqlParameter("@Service", model.Service),
				new SqlParameter("@User_id", model.User_id),
				new SqlParameter("@Admin_id", model.Admin_id),
				new SqlParameter("@Team_id", model.Team_id),
				new SqlParameter("@City_id", model.City_id),
				new SqlParameter("@Card_id", model.Card_id),
				new SqlParameter("@State", model.State),
				new SqlParameter("@Quantity", model.Quantity),
				new SqlParameter("@Realname", model.Realname),
				new SqlParameter("@Mobile", model.Mobile),
				new SqlParameter("@Zipcode", model.Zipcode),
				new SqlParameter("@Address", model.Address),
				new SqlParameter("@Express", model.Express),
				new SqlParameter("@Express_xx", model.Express_xx),
				new SqlParameter("@adminremark", model.AdminReMark),
				new SqlParameter("@Express_id", model.Express_id),
				new SqlParameter("@Express_no", model.Express_no),
				new SqlParameter("@Price", model.Price),
				new SqlParameter("@Money", model.Money),
				new SqlParameter("@Origin", model.Origin),
				new SqlParameter("@Credit", model.Credit),
				new SqlParameter("@Card", model.Card),
				new SqlParameter("@Fare", model.Fare),
				new SqlParameter("@Remark", model.Remark),
				new SqlParameter("@Create_time", Date(model.Create_time)),
				new SqlParameter("@Pay_time", Date(model.Pay_time)),
				new SqlParameter("@IP_Address", model.Ip_Address),
				new SqlParameter("@Result", model.Result),
				new SqlParameter("@Fromdomain", model.Fromdomain),
				new SqlParameter("@Id", model.Id) };
		}

		/// <summary>
		/// Amount columns go through Decimal and time columns through Date, so NULL reads as 0 or
		/// MinValue.
		/// </summary>
		protected override Maticsoft.Model.Order DataRowToModel(DataRow row)
		{
			Maticsoft.Model.Order model = new Maticsoft.Model.Order();
			model.Id = Int(row, "Id");
			model.Pay_id = row["Pay_id"].ToString();
			model.Service = row["Service"].ToString();
			model.User_id = Int(row, "User_id");
			model.Admin_id = Int(row, "Admin_id");
			model.Team_id = Int(row, "Team_id");
			model.City_id = Int(row, "City_id");
			model.Card_id = row["Card_id"].ToString();
			model.State = row["State"].ToString();
			model.Quantity = Int(row, "Quantity");
			model.Realname = row["Realname"].ToString();
			model.Mobile = row["Mobile"].ToString();
			model.Zipcode = row["Zipcode"].ToString();
			model.Address = row["Address"].ToString();
			model.Express = row["Express"].ToString();
			model.Express_xx = row["Express_xx"].ToString();
			model.AdminReMark = row["adminremark"].ToString();
			model.Express_id = Int(row, "Express_id");
			model.Express_no = row["Express_no"].ToString();
			model.Price = Decimal(row, "Price");
			model.Money = Decimal(row, "Money");
			model.Origin = Decimal(row, "Origin");
			model.Credit = Decimal(row, "Credit");
			model.Card = Decimal(row, "Card");
			model.Fare = Decimal(row, "Fare");
			model.Remark = row["Remark"].ToString();
			model.Create_time = Date(row, "Create_time");
			model.Pay_time = Date(row, "Pay_time");
			model.Ip_Address = row["IP_Address"].ToString();
			model.Result = row["Result"].ToString();
			model.Fromdomain = row["Fromdomain"].ToString();
			return model;
		}

		/// <summary>
		/// 更新订单的数量、收货信息、备注和总额
		/// </summary>
		public void UpdateOrder(int id, int Quantity, string Realname, string Mobile, string Zipcode, string Address, string Remark, string strOrigin)
		{
			// strOrigin is parsed with Convert.ToDecimal before anything runs. Non-numeric text
			// throws, and null gives 0. Origin is taken as given and not recomputed from Quantity.
			DbHelperSQL.ExecuteSql("update [Order] set Quantity=@Quantity,Realname=@Realname,Mobile=@Mobile,Zipcode=@Zipcode,Address=@Address,Remark=@Remark,Origin=@Origin where Id=@Id",
				new SqlParameter("@Quantity", Quantity), new SqlParameter("@Realname", Realname), new SqlParameter("@Mobile", Mobile),
				new SqlParameter("@Zipcode", Zipcode), new SqlParameter("@Address", Address), new SqlParameter("@Remark", Remark),
				new SqlParameter("@Origin", Convert.ToDecimal(strOrigin)), new SqlParameter("@Id", id));
		}

		/// <summary>
		/// 选定支付方式:记下支付方式、交易单号和应付金额
		/// </summary>
		public void updatebyservice(string orderid, string service, string order, decimal money)
		{
			// orderid must be numeric text, or Convert.ToInt32 throws before the update. State is
			// not changed, and Pay_id is overwritten with the new trade number.
			DbHelperSQL.ExecuteSql("update [Order] set Service=@Service,Pay_id=@Pay_id,Money=@Money where Id=@Id",
				new SqlParameter("@Service", service), new SqlParameter("@Pay_id", order), new SqlParameter("@Money", money), new SqlParameter("@Id", Convert.ToInt32(orderid)));
		}

		/// <summary>
		/// 支付完成:订单为已付款,记下在线支付金额、余额支付金额、交易单号、支付方式和付款时间
		/// </summary>
		public void updatebyorder(int order_id, decimal money, decimal credit, string pay_id, string service)
		{
			// Pay_time comes from the database server clock, not the application's. The current
			// State is not checked, so a repeat call overwrites Money, Credit and Pay_time.
			DbHelperSQL.ExecuteSql("update [Order] set State='pay',Money=@Money,Credit=@Credit,Pay_id=@Pay_id,Service=@Service,Pay_time=getdate() where Id=@Id",
				new SqlParameter("@Money", money), new SqlParameter("@Credit", credit), new SqlParameter("@Pay_id", pay_id),
				new SqlParameter("@Service", service), new SqlParameter("@Id", order_id));
		}

		/// <summary>
		/// 某用户已付款的某项目订单
		/// </summary>
		public List<Maticsoft.Model.Order> GetByUserid(int userid, int teamid)
		{
			// Models adds no order, so the list order is not fixed.
			return Models("User_id=@User_id and Team_id=@Team_id and State='pay'", new SqlParameter("@User_id", userid), new SqlParameter("@Team_id", teamid));
		}

		/// <summary>
		/// 某项目的全部订单
		/// </summary>
		public List<Maticsoft.Model.Order> GetByTeamid(int teamid)
		{
			return Models("Team_id=@Team_id order by Id desc", new SqlParameter("@Team_id", teamid));
		}

		/// <summary>
		/// 某用户已下单未支付的某项目订单
		/// </summary>
		public DataTable GetUnpayModel(int userid, int teamid)
		{
			// Returns a raw table, newest first, instead of models.
			return DbHelperSQL.Query("select * from [Order] where User_id=@User_id and Team_id=@Team_id and State='unpay' order by Id desc",
				new SqlParameter("@User_id", userid), new SqlParameter("@Team_id", teamid)).Tables[0];
		}

		/// <summary>
		/// 按交易单号(Pay_id)取订单,没有时为 null
		/// </summary>
		public Maticsoft.Model.Order GetOrderid(string orderid)
		{
			// "top 1" with no order by: if two orders share a Pay_id, which one is returned is not
			// fixed.
			return FirstModel("Pay_id=@Pay_id", new SqlParameter("@Pay_id", orderid));
		}

		/// <summary>
		/// 按快递单号取订单,没有时为 null
		/// </summary>
		public Maticsoft.Model.Order GetExpressno(string expressno)
		{
			return FirstModel("Express_no=@Express_no", new SqlParameter("@Express_no", expressno));
		}

		/// <summary>
		/// 某用户最早的一笔已付款订单(邀请返利按它计),没有时为 null
		/// </summary>
		public Maticsoft.Model.Order GetSuccessorder(int User_id)
		{
			// SQL Server sorts NULL first in ascending order, so a paid order with NULL Pay_time
			// comes before dated ones. Id breaks ties between equal times.
			return FirstModel("User_id=@User_id and State='pay' order by Pay_time,Id", new SqlParameter("@User_id", User_id));
		}

		/// <summary>
		/// 分页搜索订单,count 为记录总数
		/// </summary>
		public List<Maticsoft.Model.Order> SearchOrder(int pageSize, int currentPage, string fields, string orderString, string whereString, out int count)
		{
			// Order is a reserved word, so the table name is passed bracketed.
			return Search(pageSize, currentPage, fields, orderString, whereString, "[Order]", out count);
		}

		/// <summary>
		/// 在指定的表(或联接)上分页搜索订单,count 为记录总数
		/// </summary>
		public List<Maticsoft.Model.Order> SearchOrder1(int pageSize, int currentPage, string fields, string orderString, string whereString, string tablename, out int count)
		{
			// tablename reaches the procedure as given and may be a join. The columns it returns
			// must still suit DataRowToModel.
			return Search(pageSize, currentPage, fields, orderString, whereString, tablename, out count);
		}

		#endregion  BasicMethod
	}
}
