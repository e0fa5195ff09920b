using System;
using System.Data;
using System.Data.SqlClient;
using Maticsoft.DBUtility;
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:vote_feedback_input(调查问卷中填写的内容)
	/// </summary>
	public class vote_feedback_input : DALBase<Maticsoft.Model.vote_feedback_input, int>
	{
		public vote_feedback_input() : base("vote_feedback_input", "id", "id")
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Maticsoft.Model.vote_feedback_input model)
		{
			// Returns the new id from @@IDENTITY. Convert.ToInt32 turns a null result into 0.
			string strSql = "insert into vote_feedback_input(feedback_id,options_id,value) values (@feedback_id,@options_id,@value);select @@IDENTITY";
			return Convert.ToInt32(DbHelperSQL.GetSingle(strSql, Parameters(model)));
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.vote_feedback_input model)
		{
			string strSql = "update vote_feedback_input set feedback_id=@feedback_id,options_id=@options_id,value=@value where id=@id";
			DbHelperSQL.ExecuteSql(strSql, Parameters(model));
		}

		private static SqlParameter[] Parameters(Maticsoft.Model.vote_feedback_input model)
		{
			// The insert shares this set with Update. Its statement does not use @id.
			return new SqlParameter[] {
				new SqlParameter("@feedback_id", model.feedback_id),
				new SqlParameter("@options_id", model.options_id),
				new SqlParameter("@value", model.value),
				new SqlParameter("@id", model.id) };
		}

		protected override Maticsoft.Model.vote_feedback_input DataRowToModel(DataRow row)
		{
			Maticsoft.Model.vote_feedback_input model = new Maticsoft.Model.vote_feedback_input();
			model.id = Int(row, "id");
			model.feedback_id = Int(row, "feedback_id");
			model.options_id = Int(row, "options_id");
			// A NULL value becomes an empty string.
			model.value = row["value"].ToString();
			return model;
		}

		#endregion  BasicMethod
	}
}
