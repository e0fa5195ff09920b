/*
 * Maps money-flow records between the Flow table and the Flow model. The constructor gives the
 * generic base the table name, the key column and the default order "Id desc"; the base also
 * supplies the Int, Decimal, Date and Search helpers used here. Add and Update share one parameter
 * builder, so both statements bind the same nine values, and the insert leaves @Id unused.
 * DataRowToModel overrides the base's row conversion, and SearchFlow runs the base paged search
 * against this table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Maticsoft.DBUtility;
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Flow(资金流水)
	/// </summary>
	public class Flow : DALBase<Maticsoft.Model.Flow, int>
	{
		/// <summary>
		/// 分页列表新的在前
		/// </summary>
		public Flow() : base("Flow", "Id", "Id desc")
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Maticsoft.Model.Flow model)
		{
			// The trailing select @@IDENTITY returns the new row's identity in the same batch;
			// GetSingle reads it and Convert.ToInt32 turns it into the returned id.
			string strSql = "insert into Flow(User_id,Admin_id,Detail_id,Detail,Direction,Money,Action,Create_time) values (@User_id,@Admin_id,@Detail_id,@Detail,@Direction,@Money,@Action,@Create_time);select @@IDENTITY";
			return Convert.ToInt32(DbHelperSQL.GetSingle(strSql, Parameters(model)));
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.Flow model)
		{
			string strSql = "update Flow set User_id=@User_id,Admin_id=@Admin_id,Detail_id=@Detail_id,Detail=@Detail,Direction=@Direction,Money=@Money,Action=@Action,Create_time=@Create_time where Id=@Id";
			DbHelperSQL.ExecuteSql(strSql, Parameters(model));
		}

		private static SqlParameter[] Parameters(Maticsoft.Model.Flow model)
		{
			return new SqlParameter[] {
				new SqlParameter("@User_id", model.User_id),
				new SqlParameter("@Admin_id", model.Admin_id),
				new SqlParameter("@Detail_id", model.Detail_id),
				new SqlParameter("@Detail", model.Detail),
				new SqlParameter("@Direction", model.Direction),
				new SqlParameter("@Money", model.Money),
				new SqlParameter("@Action", model.Action),
				new SqlParameter("@Create_time", Date(model.Create_time)),
				new SqlParameter("@Id", model.Id) };
		}

		/// <summary>
		/// Detail_id, Detail, Direction and Action are read with ToString, so a database null
		/// becomes an empty string; the numeric and date columns go through the base helpers.
		/// </summary>
		protected override Maticsoft.Model.Flow DataRowToModel(DataRow row)
		{
			Maticsoft.Model.Flow model = new Maticsoft.Model.Flow();
			model.Id = Int(row, "Id");
			model.User_id = Int(row, "User_id");
			model.Admin_id = Int(row, "Admin_id");
			model.Detail_id = row["Detail_id"].ToString();
			model.Detail = row["Detail"].ToString();
			model.Direction = row["Direction"].ToString();
			model.Money = Decimal(row, "Money");
			model.Action = row["Action"].ToString();
			model.Create_time = Date(row, "Create_time");
			return model;
		}

		/// <summary>
		/// 分页搜索资金流水,count 为记录总数
		/// </summary>
		public List<Maticsoft.Model.Flow> SearchFlow(int pageSize, int currentPage, string fields,
			string orderString, string whereString, out int count)
		{
			// fields, orderString and whereString are passed on unchanged, with the table fixed to
			// Flow.
			return Search(pageSize, currentPage, fields, orderString, whereString, "Flow", out count);
		}

		#endregion  BasicMethod
	}
}
