using System;
using System.Data;
using System.Data.SqlClient;
using Maticsoft.DBUtility;
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Friendlink(友情链接)
	/// </summary>
	public class Friendlink : DALBase<Maticsoft.Model.Friendlink, int>
	{
		/// <summary>
		/// 分页列表按 Id 顺序,与调用方 "Id not in(select top N Id from friendLink)" 一致
		/// </summary>
		public Friendlink() : base("Friendlink", "Id", "Id")
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Maticsoft.Model.Friendlink model)
		{
			// "select @@IDENTITY" runs in the same batch, so GetSingle returns the new Id.
			// Convert.ToInt32 turns a null result into 0.
			string strSql = "insert into Friendlink(Title,url,Logo,Sort_order) values (@Title,@url,@Logo,@Sort_order);select @@IDENTITY";
			return Convert.ToInt32(DbHelperSQL.GetSingle(strSql, Parameters(model)));
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.Friendlink model)
		{
			string strSql = "update Friendlink set Title=@Title,url=@url,Logo=@Logo,Sort_order=@Sort_order where Id=@Id";
			DbHelperSQL.ExecuteSql(strSql, Parameters(model));
		}

		private static SqlParameter[] Parameters(Maticsoft.Model.Friendlink model)
		{
			// Add also passes @Id, which the insert never references; only Update uses it.
			return new SqlParameter[] {
				new SqlParameter("@Title", model.Title),
				new SqlParameter("@url", model.url),
				new SqlParameter("@Logo", model.Logo),
				new SqlParameter("@Sort_order", model.Sort_order),
				new SqlParameter("@Id", model.Id) };
		}

		protected override Maticsoft.Model.Friendlink DataRowToModel(DataRow row)
		{
			Maticsoft.Model.Friendlink model = new Maticsoft.Model.Friendlink();
			// NULL Id and Sort_order read as 0.
			model.Id = Int(row, "Id");
			model.Title = row["Title"].ToString();
			model.url = row["url"].ToString();
			model.Logo = row["Logo"].ToString();
			model.Sort_order = Int(row, "Sort_order");
			return model;
		}

		#endregion  BasicMethod
	}
}
