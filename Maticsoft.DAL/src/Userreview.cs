using System;
using System.Data.SqlClient;
using Maticsoft.DBUtility;
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Userreview(用户对项目的评论)
	/// </summary>
	public class Userreview
	{
		/// <summary>
		/// 该用户对该项目的评论条数
		/// </summary>
		public int Exists(int team_id, int user_id)
		{
			// count(1) always yields one row, so the result is the number of reviews, and 0 means
			// none.
			object obj = DbHelperSQL.GetSingle("select count(1) from userreview where team_id=@team_id and user_id=@user_id",
				new SqlParameter("@team_id", team_id), new SqlParameter("@user_id", user_id));
			return Convert.ToInt32(obj);
		}
	}
}
