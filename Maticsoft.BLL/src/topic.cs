/*
 * Business layer for forum topics and their paging links. The four page-string builders share one
 * scheme: they round the item count up to a page count, emit an HTML list with one link per page
 * and mark the current page. They differ only in target page and extra query parameters. The data
 * methods forward to a DAL.topic instance, with DataTableToList mapping rows to Model.topic.
 * Searchtopic and Searchtopic1 return a page plus a count through an out parameter, and
 * GetModelByCache caches single loads.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Maticsoft.DAL;
using Maticsoft.Model;
using LTP.Common;
using System.Text;
using System.Web;
namespace Maticsoft.BLL
{
	/// <summary>
	/// topic
	/// </summary>
	public class topic
	{
		private readonly Maticsoft.DAL.topic dal=new Maticsoft.DAL.topic();
        /// <summary>
        /// count is the number of items, acinum the number of items per page, and pagenum the page
        /// to highlight. acinum must not be zero, because both the division and the remainder would
        /// throw DivideByZeroException.
        /// </summary>
        public string GetBBsPageStr(int count, int pagenum, int acinum)
        {
            StringBuilder sb = new StringBuilder();
            // Ceiling division: count 23 with acinum 10 gives 2 full pages plus a remainder of 3,
            // so 3 links. Count 0 gives no page links, only the list tags and the trailing link.
            int pagestr = count / acinum;
            int pagestr2 = count % acinum;
            if (pagestr2 > 0)
            {
                pagestr = pagestr + 1;
            }
            sb.Append("<UL class=paginator>");
            for (int i = 1; i <= pagestr; i++)
            {
                // A pagenum outside 1 to the page count leaves every link unmarked.
                if (i == pagenum)
                    sb.Append("<LI class=current><a href='index.aspx?pgnum=" + i + "'><font>" + i + "</font></a></li>");
                else
                    sb.Append("<LI><a href='index.aspx?pgnum=" + i + "'>" + i + "</a></li>");

            }
            sb.Append("<a href='#'>>></a>");
            sb.Append("</ul>");
            return sb.ToString();
        }

        /// <summary>
        /// Same paging as GetBBsPageStr, but every link targets city.aspx.
        /// </summary>
        public string GetCityBBsPageStr(int count, int pagenum, int acinum)
        {
            StringBuilder sb = new StringBuilder();
            int pagestr = count / acinum;
            int pagestr2 = count % acinum;
            if (pagestr2 > 0)
            {
                pagestr = pagestr + 1;
            }
            sb.Append("<UL class=paginator>");
            for (int i = 1; i <= pagestr; i++)
            {
                if (i == pagenum)
                    sb.Append("<LI class=current><a href='city.aspx?pgnum=" + i + "'><font>" + i + "</font></a></li>");
                else
                    sb.Append("<LI><a href='city.aspx?pgnum=" + i + "'>" + i + "</a></li>");

            }
            sb.Append("<a href='#'>>></a>");
            sb.Append("</ul>");
            return sb.ToString();
        }

        /// <summary>
        /// Same paging again for aspublic.aspx, with ASNzY appended to every link as a query
        /// parameter.
        /// </summary>
        public string GetPublicBBsPageStr(int count, int pagenum, int acinum, string ASNzY)
        {
            StringBuilder sb = new StringBuilder();
            // Encoded once and reused for each link, so characters such as & or spaces in ASNzY
            // stay inside that parameter's value. A null ASNzY becomes an empty value.
            string asnzyParam = HttpUtility.UrlEncode(ASNzY ?? "");
            int pagestr = count / acinum;
            int pagestr2 = count % acinum;
            if (pagestr2 > 0)
            {
                pagestr = pagestr + 1;
            }
            sb.Append("<UL class=paginator>");
            for (int i = 1; i <= pagestr; i++)
            {
                if (i == pagenum)
                    sb.Append("<LI class=current><a href='aspublic.aspx?pgnum=" + i + "&ASNzY=" + asnzyParam + "'><font>" + i + "</font></a></li>");
                else
                    sb.Append("<LI><a href='aspublic.aspx?pgnum=" + i + "&ASNzY=" + asnzyParam + "'>" + i + "</a></li>");

            }
            sb.Append("<a href='#'>>></a>");
            sb.Append("</ul>");
            return sb.ToString();
        }


        /// <summary>
        /// Paging for topic.aspx, where userid is written as the id query parameter of every link.
        /// </summary>
        public string GetBBsReplyPageStr(int count, int pagenum, int acinum, int userid)
        {
            StringBuilder sb = new StringBuilder();
            int pagestr = count / acinum;
            int pagestr2 = count % acinum;
            if (pagestr2 > 0)
            {
                pagestr = pagestr + 1;
            }
            sb.Append("<UL class=paginator>");
            for (int i = 1; i <= pagestr; i++)
            {
                if (i == pagenum)
                    sb.Append("<LI class=current><a href='topic.aspx?pgnum=" + i + "&id=" + userid + "'><font>" + i + "</font></a></li>");
                else
                    sb.Append("<LI><a href='topic.aspx?pgnum=" + i + "&id=" + userid + "'>" + i + "</a></li>");

            }
            sb.Append("<a href='#'>>></a>");
            sb.Append("</ul>");
            return sb.ToString();
        }




		public int Add(Maticsoft.Model.topic model)
		{
			return dal.Add(model);
		}
		public void Update(Maticsoft.Model.topic model)
		{
			dal.Update(model);
		}
		public void Delete(int id)
		{
			dal.Delete(id);
		}

        /// <summary>
        /// Hands userid, title and createtime to the DAL and returns its string result unchanged;
        /// the matching rule is defined there.
        /// </summary>
        public string Getbbsid(int userid, string title, DateTime createtime)
        {
           return dal.Getbbsid(userid,title,createtime);
        }

        public void deletetop(int id)
        {
            // Calls the DAL's single-argument updatetop, not a delete method. The two-argument
            // updatetop below is a separate overload.
            dal.updatetop(id);
        }





		public bool Exists(int id)
		{
			return dal.Exists(id);
		}

        public void update(int id)
        {
          dal.update(id);
        }
        //得到一个对象实体
        public Maticsoft.Model.topic GetModel(int id)
        {
            return dal.GetModel(id);
        }

        public void updatetop(int head, int id)
        {
            // Forwards head and id to the two-argument DAL overload.
            dal.updatetop(head, id);
        }

		/// <summary>
		/// 得到一个对象实体，从缓存中
		/// </summary>
		public Maticsoft.Model.topic GetModelByCache(int id)
		{
			
			// Cache key is topicModel- followed by id. On a miss, only a non-null row is stored,
			// expiring ModelCache minutes after now with no sliding window. Exceptions are
			// swallowed, and the caller gets null or the row loaded before the failure.
			string CacheKey = "topicModel-" + id;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			if (objModel == null)
			{
				try
				{
					objModel = dal.GetModel(id);
					if (objModel != null)
					{
						int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch{}
			}
			return (Maticsoft.Model.topic)objModel;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}

        public void View_update(int id)
        {
            dal.View_update(id);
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
		public List<Maticsoft.Model.topic> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}

        public int GetMaxId()
        {
            return dal.GetMaxId();
        }
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Maticsoft.Model.topic> DataTableToList(DataTable dt)
		{
			// One model per row in row order; an empty table gives an empty list. Every column
			// named below must exist in dt, or the indexer throws.
			List<Maticsoft.Model.topic> modelList = new List<Maticsoft.Model.topic>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Maticsoft.Model.topic model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Maticsoft.Model.topic();
					// Guarded column: empty text, as for DBNull, leaves the property at its
					// default, and any other text must parse or the conversion throws.
					if(dt.Rows[n]["id"].ToString()!="")
					{
						model.id=int.Parse(dt.Rows[n]["id"].ToString());
					}
					if(dt.Rows[n]["Parent_id"].ToString()!="")
					{
						model.Parent_id=int.Parse(dt.Rows[n]["Parent_id"].ToString());
					}
					if(dt.Rows[n]["User_id"].ToString()!="")
					{
						model.User_id=int.Parse(dt.Rows[n]["User_id"].ToString());
					}
					model.Title=dt.Rows[n]["Title"].ToString();
					if(dt.Rows[n]["Team_id"].ToString()!="")
					{
						model.Team_id=int.Parse(dt.Rows[n]["Team_id"].ToString());
					}
					if(dt.Rows[n]["City_id"].ToString()!="")
					{
						model.City_id=int.Parse(dt.Rows[n]["City_id"].ToString());
					}
					if(dt.Rows[n]["Public_id"].ToString()!="")
					{
						model.Public_id=int.Parse(dt.Rows[n]["Public_id"].ToString());
					}
					model.Content=dt.Rows[n]["Content"].ToString();
					if(dt.Rows[n]["Head"].ToString()!="")
					{
						model.Head=int.Parse(dt.Rows[n]["Head"].ToString());
					}
					if(dt.Rows[n]["Reply_number"].ToString()!="")
					{
						model.Reply_number=int.Parse(dt.Rows[n]["Reply_number"].ToString());
					}
					if(dt.Rows[n]["View_number"].ToString()!="")
					{
						model.View_number=int.Parse(dt.Rows[n]["View_number"].ToString());
					}
					if(dt.Rows[n]["Last_user_id"].ToString()!="")
					{
						model.Last_user_id=int.Parse(dt.Rows[n]["Last_user_id"].ToString());
					}
					if(dt.Rows[n]["Last_time"].ToString()!="")
					{
						// The cell's text form is parsed back with DateTime.Parse under the
						// current culture. Text that is not a date in that culture throws
						// FormatException.
						model.Last_time=DateTime.Parse(dt.Rows[n]["Last_time"].ToString());
					}

                    // Read from the lowercase create_time column into Create_time, with the same
                    // empty-text guard as Last_time.
                    if (dt.Rows[n]["create_time"].ToString() != "")
                    {
                        model.Create_time = DateTime.Parse(dt.Rows[n]["create_time"].ToString());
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
			// Passes an empty condition to this class's GetList, so the rows returned are whatever
			// the DAL gives for an empty filter.
			return GetList("");
		}

        public List<Maticsoft.Model.topic> Searchtopic(int pageSize, int currentPage, string fields, string orderString, string whereString, out int count)
        {
            List<Maticsoft.Model.topic> Member = new List<Maticsoft.Model.topic>();
            // Uses a fresh DAL.topic for the call instead of the dal field. count is set through
            // the DAL's out parameter and handed back to the caller unchanged.
            Maticsoft.DAL.topic Public = new Maticsoft.DAL.topic();
            return  Public.Searchtopic(pageSize, currentPage, fields, orderString, whereString,out count);
        }
        public List<Maticsoft.Model.topic> Searchtopic1(int pageSize, int currentPage, string fields, string orderString, string whereString, out int count,string tabelname)
        {
            List<Maticsoft.Model.topic> Member = new List<Maticsoft.Model.topic>();
            // Same as Searchtopic, but also passes tabelname through as the last argument to the
            // DAL's Searchtopic1.
            Maticsoft.DAL.topic Public = new Maticsoft.DAL.topic();
            return Public.Searchtopic1(pageSize, currentPage, fields, orderString, whereString, out count, tabelname);
        }
       
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public List<Maticsoft.Model.topic> GetList(int PageSize,int PageIndex,string strWhere)
		{
			// Distinguished from the Top overload by the type of its second argument. PageSize and
			// PageIndex go unchanged to the DAL, and the rows come back as models.
			DataSet ds = dal.GetList(PageSize,PageIndex,strWhere);
			return DataTableToList(ds.Tables[0]);
		}
	}
}
