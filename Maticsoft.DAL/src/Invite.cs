using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Maticsoft.DBUtility;
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Invite(邀请:User_id 邀请人,Other_user_id 被邀请人)
	/// </summary>
	public class Invite : TableDal<Maticsoft.Model.Invite>
	{
		public Invite()
			: base("Invite", "Id", "User_id", "Admin_id", "Other_user_id", "Other_user_ip", "Team_id", "Pay", "Credit", "Buy_time", "Create_time")
		{}
		/// <summary>
		/// 该用户是被谁邀请来的:被邀请人为 userid 的邀请记录,没有时为 null
		/// </summary>
		public Maticsoft.Model.Invite GetByfrom(int userid)
		{
			// "top 1" with no order by: if one user appears as invitee in several rows, which row
			// comes back is not fixed.
			return FirstModel("Other_user_id=@Other_user_id", new SqlParameter("@Other_user_id", userid));
		}
		/// <summary>
		/// 分页搜索邀请记录(连邀请人的 [User] 行,条件可用其 Email),count 为记录总数
		/// </summary>
		public List<Maticsoft.Model.Invite> SearchInvite(int pageSize, int currentPage, string fields,
			string orderString, string whereString, out int count)
		{
			// Page takes the bare sort list. Example: "ORDER BY Invite.Id desc" becomes "Invite.Id
			// desc", and a string without the prefix passes through unchanged.
			string order = Regex.Replace(orderString, @"^\s*order\s+by\s+", "", RegexOptions.IgnoreCase).Trim();
			// Both tables have an Id column, so conditions and sort columns must qualify it, for
			// example Invite.Id.
			DataSet ds = DbHelperSQL.Page(pageSize, currentPage, "Invite left join [User] on Invite.User_id=[User].Id",
				whereString, order, fields, out count);
			return DataTableToList(ds.Tables[0]);
		}
	}
}
