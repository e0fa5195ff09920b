/*
 * Business layer for vote_feedback_input rows, each linking an id to a feedback_id and an
 * options_id with a text value. Every method delegates to one Maticsoft.DAL.vote_feedback_input
 * instance. GetModelByCache puts a configuration-timed cache in front of GetModel, and
 * DataTableToList turns result tables into models for GetModelList and the paged GetList.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace Maticsoft.BLL
{
	/// <summary>
	/// vote_feedback_input
	/// </summary>
	public class vote_feedback_input
	{
		/// <summary>
		/// Created per instance; the class keeps no other state.
		/// </summary>
		private readonly Maticsoft.DAL.vote_feedback_input dal=new Maticsoft.DAL.vote_feedback_input();
		public vote_feedback_input()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(Maticsoft.Model.vote_feedback_input model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.vote_feedback_input model)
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
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			return dal.Exists(id);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.vote_feedback_input GetModel(int id)
		{
			
			return dal.GetModel(id);
		}

		/// <summary>
		/// 得到一个对象实体，从缓存中
		/// </summary>
		public Maticsoft.Model.vote_feedback_input GetModelByCache(int id)
		{
			
			// Keys are "vote_feedback_inputModel-" plus the id; a hit skips the database entirely.
			string CacheKey = "vote_feedback_inputModel-" + id;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			if (objModel == null)
			{
				// An exception while loading or caching is dropped: a failed load returns null,
				// and a failed SetCache returns the loaded model uncached.
				try
				{
					objModel = dal.GetModel(id);
					// Null results are not cached, so an unknown id is queried on every call.
					if (objModel != null)
					{
						int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
						LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch{}
			}
			return (Maticsoft.Model.vote_feedback_input)objModel;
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
		public List<Maticsoft.Model.vote_feedback_input> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Maticsoft.Model.vote_feedback_input> DataTableToList(DataTable dt)
		{
			List<Maticsoft.Model.vote_feedback_input> modelList = new List<Maticsoft.Model.vote_feedback_input>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Maticsoft.Model.vote_feedback_input model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Maticsoft.Model.vote_feedback_input();
					// The three integer columns are parsed only when their text is non-empty,
					// since a database NULL arrives as DBNull with an empty ToString; value is
					// copied as text, so NULL becomes an empty string.
					if(dt.Rows[n]["id"].ToString()!="")
					{
						model.id=int.Parse(dt.Rows[n]["id"].ToString());
					}
					if(dt.Rows[n]["feedback_id"].ToString()!="")
					{
						model.feedback_id=int.Parse(dt.Rows[n]["feedback_id"].ToString());
					}
					if(dt.Rows[n]["options_id"].ToString()!="")
					{
						model.options_id=int.Parse(dt.Rows[n]["options_id"].ToString());
					}
					model.value=dt.Rows[n]["value"].ToString();
					modelList.Add(model);
				}
			}
			// An empty table yields an empty list rather than null.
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
		public List<Maticsoft.Model.vote_feedback_input> GetList(int PageSize,int PageIndex,string strWhere)
		{
			DataSet ds = dal.GetList(PageSize,PageIndex,strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		// Returns whatever maximum id the data layer reports.
		return dal.GetMaxId();
		}

		#endregion  BasicMethod
	}
}
