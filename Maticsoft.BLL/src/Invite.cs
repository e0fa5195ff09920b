using System.Collections.Generic;
namespace Maticsoft.BLL
{
	/// <summary>
	/// 邀请(User_id 邀请人,Other_user_id 被邀请人)
	/// </summary>
	public class Invite : TableBll<Maticsoft.Model.Invite, Maticsoft.DAL.Invite>
	{
		/// <summary>
		/// 该用户是被谁邀请来的,没有时为 null
		/// </summary>
		public Maticsoft.Model.Invite GetByfrom(int userid)
		{
			return dal.GetByfrom(userid);
		}
		/// <summary>
		/// 执行求和
		/// </summary>
		public string GetCount(string strCount, string strWhere)
		{
			return dal.GetCount(strCount, strWhere);
		}
		/// <summary>
		/// 分页搜索邀请记录,count 为记录总数
		/// </summary>
		public List<Maticsoft.Model.Invite> SearchInvite(int pageSize, int currentPage, string fields,
			string orderString, string whereString, out int count)
		{
			return dal.SearchInvite(pageSize, currentPage, fields, orderString, whereString, out count);
		}
	}
}
