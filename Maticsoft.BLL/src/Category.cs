/*
 * Business layer for category rows. Most methods forward to the DAL.Category held in dal and
 * return either raw DataSets or, through DataTableToList, lists of Model.Category built column by
 * column. Get_city and Get_name look up a row by its Ename and return one column of the first
 * match. GetModelByCache puts a memory cache in front of the DAL's single-row load, while the
 * other reads go to the DAL on every call.
 */
using System;
using System.Data;
using System.Collections.Generic;
using LTP.Common;
using Maticsoft.Model;
using Maticsoft.DAL;
namespace Maticsoft.BLL
{
	/// <summary>
	/// Category
	/// </summary>
	public class Category
	{
		/// <summary>
		/// Created with each Category instance and used by its methods; the class holds no other
		/// state.
		/// </summary>
		private readonly Maticsoft.DAL.Category dal=new Maticsoft.DAL.Category();
		public Category()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Maticsoft.Model.Category model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.Category model)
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
        /// Returns the Id of the first row whose Ename equals ename, or 0 when no row matches. A
        /// null ename is treated as empty. With several matches, which row comes first depends on
        /// the DAL's query.
        /// </summary>
        public int Get_city(string ename)
        {
            int p = 0;
            // The query runs through a new Category instance, which creates its own DAL object,
            // rather than through this one.
            Category bll = new Category();
            DataSet ds = new DataSet();
            // Doubling each single quote keeps the value inside the quoted SQL literal, so x'y is
            // sent as x''y.
            ds = bll.GetList(" Ename='" + (ename ?? "").Replace("'", "''") + "'");
            if (ds.Tables[0].Rows.Count > 0)
            { p = Convert.ToInt32(ds.Tables[0].Rows[0]["Id"].ToString()); }
            return p;
        }
                    /// <summary>
                    /// Same Ename lookup as Get_city, but returns the Name column of the first
                    /// match, or an empty string when nothing matches.
                    /// </summary>
                    public string Get_name(string ename)
                    {
                        string p = "";
                        Category bll = new Category();
                        DataSet ds = new DataSet();
                        ds = bll.GetList(" Ename='"+(ename ?? "").Replace("'", "''")+"'");
                        if(ds.Tables[0].Rows.Count>0)
                        { p = ds.Tables[0].Rows[0]["Name"].ToString();}
                        return p;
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
		public List<Maticsoft.Model.Category> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Maticsoft.Model.Category> DataTableToList(DataTable dt)
		{
			// Maps every row of dt to a new model in row order. An empty table gives an empty
			// list, never null. Every column named below must exist in dt, or the row indexer
			// throws.
			List<Maticsoft.Model.Category> modelList = new List<Maticsoft.Model.Category>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Maticsoft.Model.Category model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Maticsoft.Model.Category();
					// Id and Sort_order are parsed only when their text is non-empty, so a DBNull
					// cell (whose ToString is empty) leaves the model's default. Non-numeric text
					// makes int.Parse throw.
					if(dt.Rows[n]["Id"].ToString()!="")
					{
						model.Id=int.Parse(dt.Rows[n]["Id"].ToString());
					}
					model.Zone=dt.Rows[n]["Zone"].ToString();
					model.Czone=dt.Rows[n]["Czone"].ToString();
					model.Name=dt.Rows[n]["Name"].ToString();
					model.Ename=dt.Rows[n]["Ename"].ToString();
					model.Letter=dt.Rows[n]["Letter"].ToString();
					if(dt.Rows[n]["Sort_order"].ToString()!="")
					{
						model.Sort_order=int.Parse(dt.Rows[n]["Sort_order"].ToString());
					}
					model.Display=dt.Rows[n]["Display"].ToString();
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
		public List<Maticsoft.Model.Category> GetList1(int PageSize,int PageIndex,string strWhere)
		{
			// PageSize and PageIndex go unchanged to the DAL's paged query, so page numbering and
			// size limits are defined there. The page comes back as models, not as a DataSet.
			DataSet ds = dal.GetList(PageSize,PageIndex,strWhere);
			return DataTableToList(ds.Tables[0]);
		}

        public int GetMaxId()
        {
            return dal.GetMaxId();
        }

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.Category GetModel(int Id)
		{
			
			return dal.GetModel(Id);
		}

        /// <summary>
        /// 得到一个对象实体，从缓存中
        /// </summary>
        public Maticsoft.Model.Category GetModelByCache(int Id)
        {
			
			// Looks in the cache under CategoryModel- followed by Id; a hit returns without
			// touching the database. On a miss, only a non-null row is stored, with an absolute
			// expiry ModelCache minutes from now (read from config) and no sliding window. A
			// missing row is not cached, so later lookups for it reach the DAL again. Any
			// exception is swallowed, and the caller gets null or whatever was loaded before the
			// failure.
			string CacheKey = "CategoryModel-" + Id;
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
			return (Maticsoft.Model.Category)objModel;
        }
		#endregion  BasicMethod
	}
}
