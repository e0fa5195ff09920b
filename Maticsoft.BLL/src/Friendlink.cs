/*
 * Business layer for link rows holding Title, url, Logo and Sort_order. Every method forwards to
 * the DAL.Friendlink held in dal and returns DataSets, single models or, through DataTableToList,
 * model lists. GetModelByCache keeps loaded rows in a memory cache keyed by Id for a configured
 * number of minutes.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Maticsoft.DAL;
using Maticsoft.Model;

namespace Maticsoft.BLL
{
	/// <summary>
	/// Friendlink
	/// </summary>
	public class Friendlink
	{
		private readonly Maticsoft.DAL.Friendlink dal=new Maticsoft.DAL.Friendlink();


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Maticsoft.Model.Friendlink model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.Friendlink model)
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
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int Id)
		{
			return dal.Exists(Id);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Maticsoft.Model.Friendlink> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Maticsoft.Model.Friendlink> DataTableToList(DataTable dt)
		{
			// Converts each row of dt into a model in row order, giving an empty list for an empty
			// table. Id and Sort_order keep their defaults when the cell text is empty, as it is
			// for DBNull. Other values go through int.Parse, which throws on non-numeric text.
			List<Maticsoft.Model.Friendlink> modelList = new List<Maticsoft.Model.Friendlink>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Maticsoft.Model.Friendlink model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Maticsoft.Model.Friendlink();
					if(dt.Rows[n]["Id"].ToString()!="")
					{
						model.Id=int.Parse(dt.Rows[n]["Id"].ToString());
					}
					model.Title=dt.Rows[n]["Title"].ToString();
					model.url=dt.Rows[n]["url"].ToString();
					model.Logo=dt.Rows[n]["Logo"].ToString();
					if(dt.Rows[n]["Sort_order"].ToString()!="")
					{
						model.Sort_order=int.Parse(dt.Rows[n]["Sort_order"].ToString());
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
		public List<Maticsoft.Model.Friendlink> GetList(int PageSize,int PageIndex,string strWhere)
		{
			// This GetList overload takes (int, int, string), while the Top overload below takes
			// (int, string, string). The type of the second argument therefore decides between a
			// page of models and a DataSet.
			DataSet ds = dal.GetList(PageSize,PageIndex,strWhere);
			return DataTableToList(ds.Tables[0]);
		}


        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder) 
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }
        public int GetMaxId() 
        {
            return dal.GetMaxId();
        }
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.Friendlink GetModel(int Id)
		{
			
			return dal.GetModel(Id);
		}

		/// <summary>
		/// 得到一个对象实体，从缓存中
		/// </summary>
		public Maticsoft.Model.Friendlink GetModelByCache(int Id)
		{
			
			// Cache key is FriendlinkModel- followed by Id. On a miss, only a non-null row is
			// stored, expiring ModelCache minutes after now with no sliding window. Any exception
			// is swallowed, so the caller gets null or the row loaded before the failure.
			string CacheKey = "FriendlinkModel-" + Id;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			if (objModel == null)
			{
				try
				{
					objModel = dal.GetModel(Id);
					if (objModel != null)
					{
						int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch{}
			}
			return (Maticsoft.Model.Friendlink)objModel;
		}

	}
}
