/*
 * Business layer for Pay records, keyed by a string Id and holding an order id, bank, amount,
 * currency, service and creation time. Every method forwards to one Maticsoft.DAL.Pay instance.
 * GetModelByCache puts a timed cache in front of GetModel, and DataTableToList maps result rows to
 * models.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace Maticsoft.BLL
{
	/// <summary>
	/// 业务逻辑类Pay 的摘要说明。
	/// </summary>
	public class Pay
	{
		/// <summary>
		/// The only state: a data-access object created per instance.
		/// </summary>
		private readonly Maticsoft.DAL.Pay dal=new Maticsoft.DAL.Pay();
		public Pay()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Maticsoft.Model.Pay model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.Pay model)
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
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string Id)
		{
			return dal.Exists(Id);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.Pay GetModel(string Id)
		{
			
			return dal.GetModel(Id);
		}

		/// <summary>
		/// 得到一个对象实体，从缓存中
		/// </summary>
		public Maticsoft.Model.Pay GetModelByCache(string Id)
		{
			
			// Keys are "PayModel-" plus the string Id as given. Null results are not cached, so
			// missing ids reach the database every call, and an exception while loading or caching
			// is dropped.
			string CacheKey = "PayModel-" + Id;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			if (objModel == null)
			{
				try
				{
					objModel = dal.GetModel(Id);
					if (objModel != null)
					{
						int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
						// The entry expires ModelCache minutes from now, with that number read
						// from configuration.
						LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch{}
			}
			return (Maticsoft.Model.Pay)objModel;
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
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			return dal.GetList(Top,strWhere,filedOrder);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Maticsoft.Model.Pay> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Maticsoft.Model.Pay> DataTableToList(DataTable dt)
		{
			List<Maticsoft.Model.Pay> modelList = new List<Maticsoft.Model.Pay>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Maticsoft.Model.Pay model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Maticsoft.Model.Pay();
					// Id is copied as text, so a NULL Id becomes an empty string. Order_id, Money
					// and Create_time are parsed only when non-empty, since DBNull gives an empty
					// string, and otherwise keep their defaults.
					model.Id=dt.Rows[n]["Id"].ToString();
					if(dt.Rows[n]["Order_id"].ToString()!="")
					{
						model.Order_id=int.Parse(dt.Rows[n]["Order_id"].ToString());
					}
					model.Bank=dt.Rows[n]["Bank"].ToString();
					if(dt.Rows[n]["Money"].ToString()!="")
					{
						model.Money=decimal.Parse(dt.Rows[n]["Money"].ToString());
					}
					model.Currency=dt.Rows[n]["Currency"].ToString();
					model.Service=dt.Rows[n]["Service"].ToString();
					if(dt.Rows[n]["Create_time"].ToString()!="")
					{
						model.Create_time=DateTime.Parse(dt.Rows[n]["Create_time"].ToString());
					}
					modelList.Add(model);
				}
			}
			return modelList;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			return GetList("");
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public List<Maticsoft.Model.Pay> GetList(int PageSize,int PageIndex,string strWhere)
		{
			// Paging is done by the data layer; the first table of its result is converted.
			DataSet ds = dal.GetList(PageSize,PageIndex,strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		
		#endregion  BasicMethod
	}
}
