/*
 * Business layer for Location records, each holding a name, target page, image, location number,
 * visibility flag, type, width, height, decpriction text and a begin and end time. Basic methods
 * forward to one Maticsoft.DAL.Location instance. GetModelByCache adds a timed cache, and
 * DataTableToList maps result rows to models. The static Getimg queries the table directly and
 * renders the currently active rows for location 2 as sidebar HTML.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Maticsoft.Model;
using Maticsoft.DAL;
namespace Maticsoft.BLL
{
    /// <summary>
    /// 业务逻辑类Location 的摘要说明。
    /// </summary>
    public class Location
    {
        /// <summary>
        /// Each instance owns its data-access object; the Basic methods delegate to it.
        /// </summary>
        private readonly Maticsoft.DAL.Location dal = new Maticsoft.DAL.Location();
        public Location()
        { }
        #region  BasicMethod

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Maticsoft.Model.Location model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(Maticsoft.Model.Location model)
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
        public Maticsoft.Model.Location GetModel(int id)
        {

            return dal.GetModel(id);
        }

        /// <summary>
        /// 得到一个对象实体，从缓存中
        /// </summary>
        public Maticsoft.Model.Location GetModelByCache(int id)
        {

            // Keys are "LocationModel-" plus the id, so id 12 is cached under "LocationModel-12".
            // Null results are not cached, and an exception while loading or caching is dropped,
            // returning null or the uncached model.
            string CacheKey = "LocationModel-" + id;
            object objModel = LTP.Common.DataCache.GetCache(CacheKey);
            if (objModel == null)
            {
                try
                {
                    objModel = dal.GetModel(id);
                    if (objModel != null)
                    {
                        int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        // Expiry is absolute, ModelCache minutes from now, with that number read
                        // from configuration.
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
                    }
                }
                catch { }
            }
            return (Maticsoft.Model.Location)objModel;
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
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Maticsoft.Model.Location> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Only the first table of the result is converted.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Maticsoft.Model.Location> DataTableToList(DataTable dt)
        {
            List<Maticsoft.Model.Location> modelList = new List<Maticsoft.Model.Location>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Maticsoft.Model.Location model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Maticsoft.Model.Location();
                    // NULL columns arrive as DBNull with an empty ToString, so id, location,
                    // visibility, type, createdate, begintime and endtime are parsed only when
                    // non-empty and otherwise keep their defaults; width and height stay as text.
                    if (dt.Rows[n]["id"].ToString() != "")
                    {
                        model.id = int.Parse(dt.Rows[n]["id"].ToString());
                    }
                    model.locationname = dt.Rows[n]["locationname"].ToString();
                    model.pageurl = dt.Rows[n]["pageurl"].ToString();
                    model.image = dt.Rows[n]["image"].ToString();
                    if (dt.Rows[n]["location"].ToString() != "")
                    {
                        model.location = int.Parse(dt.Rows[n]["location"].ToString());
                    }
                    if (dt.Rows[n]["createdate"].ToString() != "")
                    {
                        model.createdate = DateTime.Parse(dt.Rows[n]["createdate"].ToString());
                    }
                    if (dt.Rows[n]["visibility"].ToString() != "")
                    {
                        model.visibility = int.Parse(dt.Rows[n]["visibility"].ToString());
                    }
                    if (dt.Rows[n]["type"].ToString() != "")
                    {
                        model.type = int.Parse(dt.Rows[n]["type"].ToString());
                    }
                    model.width = dt.Rows[n]["width"].ToString();
                    model.height = dt.Rows[n]["height"].ToString();
                    model.decpriction = dt.Rows[n]["decpriction"].ToString();
                    if (dt.Rows[n]["begintime"].ToString() != "")
                    {
                        model.Begintime = DateTime.Parse(dt.Rows[n]["begintime"].ToString());
                    }
                    if (dt.Rows[n]["endtime"].ToString() != "")
                    {
                        model.Endtime = DateTime.Parse(dt.Rows[n]["endtime"].ToString());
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
            // Passes an empty filter to GetList(string).
            return GetList("");
        }

        public static string Getimg()
        {
            string sb = "";
            // Selects rows with location 2 and visibility 1 whose begin and end dates bracket
            // today, tallest first. Style 120 formats a datetime as yyyy-mm-dd hh:mi:ss and
            // varchar(10) keeps only the date, so the string comparison ignores time of day: a row
            // ending at 09:00 today still matches all day. A NULL begintime or endtime makes the
            // comparison unknown, so such rows are left out.
            DataSet ds = Maticsoft.DBUtility.DbHelperSQL.Query("select * from Location where location='2' and visibility='1' and (convert(varchar(10),begintime,120)<=convert(varchar(10),getdate(),120) and convert(varchar(10),endtime,120)>=convert(varchar(10),getdate(),120)) order by height desc");


            // No matching rows returns an empty string.
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Every row gets its own nested sidebar box, opened here and closed after its
                    // content.
                    sb += "<div class=\"sbox side-business\"><div class=\"sbox-content\"><div class=\"tip\">";
                    string image = ds.Tables[0].Rows[i]["image"].ToString();
                    if (ds.Tables[0].Rows[i]["image"].ToString() != "")
                    {
                        // With an image set, type 0 shows the decpriction text followed by the
                        // image linked to pageurl, and type 1 shows the text followed by an
                        // embedded Flash movie; other type values leave the box empty.
                        if (Convert.ToInt32(ds.Tables[0].Rows[i]["type"].ToString()) == 0)
                        {
                            sb = sb + ds.Tables[0].Rows[i]["decpriction"].ToString() + "<a href='" + ds.Tables[0].Rows[i]["pageurl"].ToString() + "'  target='_blank'><img src='" + ds.Tables[0].Rows[i]["image"].ToString() + "'></a>";
                        }
                        //flash
                        else if (Convert.ToInt32(ds.Tables[0].Rows[i]["type"].ToString()) == 1)
                        {
                            sb = sb + ds.Tables[0].Rows[i]["decpriction"].ToString();
                            // The Flash source is pageurl when it is non-empty, otherwise the
                            // image value.
                            if (ds.Tables[0].Rows[i]["pageurl"].ToString() != "" && ds.Tables[0].Rows[i]["pageurl"].ToString() != null)
                            {
                                sb = sb + "<embed src='" + ds.Tables[0].Rows[i]["pageurl"].ToString() + "' quality='high'  align='middle' allowScriptAccess='sameDomain' type='application/x-shockwave-flash'></embed>";
                            }
                            else
                            {
                                sb = sb + "<embed src='" + ds.Tables[0].Rows[i]["image"].ToString() + "' quality='high'  align='middle' allowScriptAccess='sameDomain' type='application/x-shockwave-flash'></embed>";
                            }
                        }

                    }
                    else
                    {
                        // Without an image the box holds the decpriction text followed by the
                        // location name.
                        sb = sb + ds.Tables[0].Rows[i]["decpriction"].ToString() + ds.Tables[0].Rows[i]["locationname"].ToString();
                    }
                    sb = sb + "</div></div></div>";
                }
            }
            return sb;

        }

        /// <summary>
        /// Returns the data layer's result for the given location number.
        /// </summary>
        public Maticsoft.Model.Location Getlocation(int location)
        {
            Maticsoft.Model.Location model = new Maticsoft.Model.Location();
            return  dal.Getlocation(location);
          
        }
        #endregion  BasicMethod
    }
}
