using System;
using System.Data;
using System.Data.SqlClient;
using Maticsoft.DBUtility;
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Pay(支付记录,Id 为交易单号)
	/// </summary>
	public class Pay : DALBase<Maticsoft.Model.Pay, string>
	{
		/// <summary>
		/// The third argument is an order-by clause, newest Create_time first. Id is a string key,
		/// the transaction number, so nothing generates it and Add must always supply it.
		/// </summary>
		public Pay() : base("Pay", "Id", "Create_time desc")
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Maticsoft.Model.Pay model)
		{
			string strSql = "insert into Pay(Id,Order_id,Bank,Money,Currency,Service,Create_time) values (@Id,@Order_id,@Bank,@Money,@Currency,@Service,@Create_time)";
			DbHelperSQL.ExecuteSql(strSql, Parameters(model));
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.Pay model)
		{
			string strSql = "update Pay set Order_id=@Order_id,Bank=@Bank,Money=@Money,Currency=@Currency,Service=@Service,Create_time=@Create_time where Id=@Id";
			DbHelperSQL.ExecuteSql(strSql, Parameters(model));
		}

		private static SqlParameter[] Parameters(Maticsoft.Model.Pay model)
		{
			return new SqlParameter[] {
				new SqlParameter("@Id", model.Id),
				new SqlParameter("@Order_id", model.Order_id),
				new SqlParameter("@Bank", model.Bank),
				new SqlParameter("@Money", model.Money),
				new SqlParameter("@Currency", model.Currency),
				new SqlParameter("@Service", model.Service),
				new SqlParameter("@Create_time", Date(model.Create_time)) };
		}

		protected override Maticsoft.Model.Pay DataRowToModel(DataRow row)
		{
			Maticsoft.Model.Pay model = new Maticsoft.Model.Pay();
			// A DBNull column comes back as an empty string here, not as null.
			model.Id = row["Id"].ToString();
			model.Order_id = Int(row, "Order_id");
			model.Bank = row["Bank"].ToString();
			model.Money = Decimal(row, "Money");
			model.Currency = row["Currency"].ToString();
			model.Service = row["Service"].ToString();
			model.Create_time = Date(row, "Create_time");
			return model;
		}

		#endregion  BasicMethod
	}
}
