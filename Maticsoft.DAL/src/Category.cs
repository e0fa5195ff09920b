using System;
using System.Data;
using System.Data.SqlClient;
using Maticsoft.DBUtility;
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Category(城市、分类、快递公司等,按 Zone 区分)
	/// </summary>
	public class Category : DALBase<Maticsoft.Model.Category, int>
	{
		/// <summary>
		/// 分页列表按 Id 顺序,与调用方 "Id not in(select top N Id from Category ...)" 一致
		/// </summary>
		public Category() : base("Category", "Id", "Id")
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Maticsoft.Model.Category model)
		{
			// @@IDENTITY returns the last identity value made in the session. If a trigger inserts
			// into another identity table, the returned Id is that table's, not the new
			// Category's.
			string strSql = "insert into Category(Zone,Czone,Name,Ename,Letter,Sort_order,Display) values (@Zone,@Czone,@Name,@Ename,@Letter,@Sort_order,@Display);select @@IDENTITY";
			return Convert.ToInt32(DbHelperSQL.GetSingle(strSql, Parameters(model)));
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.Category model)
		{
			string strSql = "update Category set Zone=@Zone,Czone=@Czone,Name=@Name,Ename=@Ename,Letter=@Letter,Sort_order=@Sort_order,Display=@Display where Id=@Id";
			// Every column is overwritten, so the model must carry all current values, not just
			// the changed ones.
			DbHelperSQL.ExecuteSql(strSql, Parameters(model));
		}

		private static SqlParameter[] Parameters(Maticsoft.Model.Category model)
		{
			// Each parameter's type is inferred from its value. Add's SQL has no @Id, so model.Id
			// is ignored on insert and only matters for Update.
			return new SqlParameter[] {
				new SqlParameter("@Zone", model.Zone),
				new SqlParameter("@Czone", model.Czone),
				new SqlParameter("@Name", model.Name),
				new SqlParameter("@Ename", model.Ename),
				new SqlParameter("@Letter", model.Letter),
				new SqlParameter("@Sort_order", model.Sort_order),
				new SqlParameter("@Display", model.Display),
				new SqlParameter("@Id", model.Id) };
		}

		protected override Maticsoft.Model.Category DataRowToModel(DataRow row)
		{
			Maticsoft.Model.Category model = new Maticsoft.Model.Category();
			model.Id = Int(row, "Id");
			model.Zone = row["Zone"].ToString();
			model.Czone = row["Czone"].ToString();
			model.Name = row["Name"].ToString();
			model.Ename = row["Ename"].ToString();
			model.Letter = row["Letter"].ToString();
			model.Sort_order = Int(row, "Sort_order");
			model.Display = row["Display"].ToString();
			return model;
		}

		#endregion  BasicMethod
	}
}
