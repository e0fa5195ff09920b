using System;
using System.Data;
using System.Collections.Generic;
namespace Maticsoft.BLL
{
	/// <summary>
	/// Card (代金券)
	/// </summary>
	public class Card
	{
		private readonly Maticsoft.DAL.Card dal=new Maticsoft.DAL.Card();
		public Card()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Maticsoft.Model.Card model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.Card model)
		{
			dal.Update(model);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(string Id)
		{
			dal.Delete(Id);
		}
		/// <summary>
		/// 删除全部未消费的代金券
		/// </summary>
		public void DeleteByConsume()
		{
			dal.DeleteByConsume();
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.Card GetModel(string Id)
		{
			return dal.GetModel(Id);
		}
		/// <summary>
		/// 得到某订单在某团购项目上使用的代金券,没有时为 null
		/// </summary>
		public Maticsoft.Model.Card GetTeamid(int teamid, int orderid)
		{
			return dal.GetTeamid(teamid, orderid);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
		/// <summary>
		/// 分页搜索代金券
		/// </summary>
		public List<Maticsoft.Model.Card> SearchCard(int pageSize, int currentPage, string fields,
			string orderString, string whereString, out int count)
		{
			return dal.SearchCard(pageSize, currentPage, fields, orderString, whereString, out count);
		}

		#endregion  BasicMethod
	}
}
