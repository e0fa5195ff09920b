using System;
using System.Data;
using System.Collections.Generic;
namespace Maticsoft.BLL
{
	/// <summary>
	/// Partner (商户)
	/// </summary>
	public class Partner
	{
		private readonly Maticsoft.DAL.Partner dal=new Maticsoft.DAL.Partner();
		public Partner()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据,返回新商户的Id
		/// </summary>
		public int Add(Maticsoft.Model.Partner model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.Partner model)
		{
			dal.Update(model);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int Id)
		{
			dal.Delete(Id);
		}
		/// <summary>
		/// 清空商户的第 index 张图片(1:Image1,2:Image2)
		/// </summary>
		public void UpdateImg(int id, int index)
		{
			dal.UpdateImg(id, index);
		}
		/// <summary>
		/// 得到最大的置顶值
		/// </summary>
		public int GetMaxHead()
		{
			return dal.GetMaxHead();
		}
		/// <summary>
		/// 置顶:排在当前最大置顶值之上
		/// </summary>
		public void UpdateHead(int id, int maxHead)
		{
			dal.UpdateHead(id, maxHead);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.Partner GetModel(int Id)
		{
			return dal.GetModel(Id);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public List<Maticsoft.Model.Partner> GetList(int PageSize,int PageIndex,string strWhere)
		{
			DataSet ds = dal.GetList(PageSize,PageIndex,strWhere);
			return dal.DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Maticsoft.Model.Partner> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return dal.DataTableToList(ds.Tables[0]);
		}

		#endregion  BasicMethod
	}
}
