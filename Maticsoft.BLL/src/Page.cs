using System.Data;
namespace Maticsoft.BLL
{
	/// <summary>
	/// 帮助、关于等页面的内容
	/// </summary>
	public class Page
	{
		private readonly Maticsoft.DAL.Page dal = new Maticsoft.DAL.Page();
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
	}
}
