using System;
using System.Data;
using Maticsoft.DBUtility;
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Page(帮助、关于等页面的内容,Id 如 help_tour,Value 为内容)
	/// </summary>
	public class Page
	{
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			string sql = "select * FROM [Page]";
			if (strWhere.Trim() != "")
			{
				sql += " where " + strWhere;
			}
			return DbHelperSQL.Query(sql);
		}
	}
}
