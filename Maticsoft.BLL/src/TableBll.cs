using System.Collections.Generic;
using System.Data;
namespace Maticsoft.BLL
{
	/// <summary>
	/// 单表业务类的公共部分:各方法原样交给数据访问类 TDal。
	/// </summary>
	public abstract class TableBll<TModel, TDal>
		where TModel : class, new()
		where TDal : Maticsoft.DAL.TableDal<TModel>, new()
	{
		protected readonly TDal dal = new TDal();
		#region  BasicMethod
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(TModel model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(TModel model)
		{
			dal.Update(model);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int id)
		{
			dal.Delete(id);
		}
		/// <summary>
		/// 得到一个对象实体,没有时为 null
		/// </summary>
		public TModel GetModel(int id)
		{
			return dal.GetModel(id);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
		/// <summary>
		/// 获得前几行数据(调用方在条件里跳过前面各页)
		/// </summary>
		public List<TModel> GetList(int PageSize, int PageIndex, string strWhere)
		{
			return dal.DataTableToList(dal.GetList(PageSize, PageIndex, strWhere).Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<TModel> GetModelList(string strWhere)
		{
			return dal.GetModelList(strWhere);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<TModel> DataTableToList(DataTable dt)
		{
			return dal.DataTableToList(dt);
		}
		#endregion  BasicMethod
	}
}
