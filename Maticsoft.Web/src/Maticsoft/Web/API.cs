using System;
using System.Data;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Web;
using Maticsoft.BLL;
using Maticsoft.Model;
using Utils;

namespace Maticsoft.Web
{
    public partial class API : tuanWeb.FBasePage
    {
        /// <summary>
        /// Maps a group name from the data to the label configured in the template's
        /// &lt;catalogs&gt; section.
        /// </summary>
        protected NameValueCollection Classes = new NameValueCollection();
        /// <summary>
        /// ascitys and ascitysen are read in parallel by index, so ascitysen must be at least as
        /// long as ascitys.
        /// </summary>
        protected string[] ascitys = new string[] { };
        protected string[] ascitysen = new string[] { };
        protected string cityename = string.Empty;
        /// <summary>
        /// 0 means no limit; a positive value returns only the first page of that many rows.
        /// </summary>
        protected int top = 0;
        /// <summary>
        /// First number written for the {编号} placeholders.
        /// </summary>
        protected int step = 1;
        protected DataTable teamtable = new DataTable();
        
        /// <summary>
        /// Fills a template: the first &lt;!--loop--&gt; block is rendered once per active deal,
        /// then site-wide {key} and {key,n} placeholders and {编号} are replaced.
        /// </summary>
        private string ConvertAPI(string api)
        {
            if (api == string.Empty)
                return string.Empty;
            //取得统一信息
            NameValueCollection fixtureinfo = new NameValueCollection();
            fixtureinfo.Add("网站名称", ASSystem.sitename);
            fixtureinfo.Add("网站地址", WWWprefix);
            fixtureinfo.Add("当前日期", DateTime.Now.ToString("yyyy-MM-dd"));

            fixtureinfo.Add("版本号", "3.9");


            // The lazy match takes only the first loop block and drops the optional line breaks
            // around its markers. With no block, m.Value is empty, so each row renders as empty
            // text.
            Regex reg = new Regex(@"\r?\n?<!--loop-->((.|\s)+?)<!--end-->\r?\n?");
            Match m = reg.Match(api);
            string strrepeat = reg.Replace(m.Value, "$1");
            StringBuilder sbresult = new StringBuilder();
            // Active deals only: Begin_time <= now <= End_time, type 'normal', and either not sold
            // out or unlimited (Max_number 0).
            string sql = "(select t2.*,title,homepage,Contact,Phone,Address,location,area from (select t1.*,Category.Name as groupname from(select Team.Id as teamid,team.sort_order as teamsort,Category.Name as cityname,Team.Product as productname,team.title as teamname,Team.Image,team.Partner_id,Team.Begin_time,Team.End_time,Team.Market_price,Team.Team_price,Team.Now_number,Per_number,Min_number,Team.Summary,Team.Detail,Team.Group_id,Max_number,Expire_time from Team left join Category on(Team.City_id=Category.Id) where Team.Begin_time<='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'<=Team.End_time and Team.Team_type='normal' and ((Team.Max_number>0 and Team.Now_number<Team.Max_number)or(Team.Max_number=0)))  t1 left join Category on(t1.Group_id=Category.Id)) as t2 left join partner on t2.Partner_id=partner.id) t3 ";
            // An empty city or "quanguo" in any letter case skips the city filter.
            if (cityename != string.Empty && cityename.ToLower() != "quanguo")
            {
                sql = "(select t2.*,title,homepage,Contact,Phone,Address,location,area from (select t1.*,Category.Name as groupname from(select Team.Id as teamid,team.sort_order as teamsort,Category.Name as cityname,Team.Product as productname,Team.Image,team.Partner_id,Team.Begin_time,Team.End_time,Team.Market_price,Team.Team_price,Team.Now_number,Per_number,Min_number,Team.Summary,Team.Detail,team.Title as teamname,Team.Group_id,Max_number,Expire_time from Team left join Category on(Team.City_id=Category.Id) where Category.ename='"+cityename.Replace("'", "''")+"' and Team.Begin_time<='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'<=Team.End_time and Team.Team_type='normal' and ((Team.Max_number>0 and Team.Now_number<Team.Max_number)or(Team.Max_number=0)))  t1 left join Category on(t1.Group_id=Category.Id)) as t2 left join partner on t2.Partner_id=partner.id) t3 ";
            }           
            if (top == 0)
            {
                teamtable = Maticsoft.DBUtility.DbHelperSQL.SelectByFilter("*", "", "teamsort desc,Begin_time desc,teamid desc", sql);
            }
            else
            {               
              // Page 1 with page size top gives the first top rows in the same order as the
              // unlimited query.
              teamtable= Maticsoft.DBUtility.DbHelperSQL.SelectByPager("*","", "teamsort desc,Begin_time desc,teamid desc",1, top,sql).MyData;
            }           

            for (int iteam = 0; iteam < teamtable.Rows.Count; iteam++)
            {
                DataRow dr = teamtable.Rows[iteam];
                NameValueCollection item = new NameValueCollection();
                // Falls back to the raw group name when no catalog label exists for it.
                if (Classes[dr["groupname"].ToString()] == null)
                {
                    item.Add("分类", dr["groupname"].ToString());
                }
                else
                {
                    item.Add("分类", Classes[dr["groupname"].ToString()]);
                }
                item.Add("最小成团人数", dr["Min_number"].ToString());
                item.Add("限购数量", dr["Per_number"].ToString());
                item.Add("已购人数", dr["now_number"].ToString());
                // Free text is wrapped in CDATA so markup inside it does not break the XML output.
                item.Add("商品描述", "<![CDATA["+dr["Detail"].ToString()+"]]>");
                item.Add("商品简介", "<![CDATA[" +dr["Summary"].ToString()+ "]]>");
                // The discount text has 折 removed, leaving only the number.
                item.Add("折扣", WebSiteHelper.GetDiscount(Convert.ToDecimal(dr["Market_price"]), Convert.ToDecimal(dr["Team_price"])).Replace("折", ""));
                item.Add("团购价", dr["Team_price"].ToString());
                item.Add("市场价", dr["Market_price"].ToString());

                item.Add("结束时间年月日时分秒", Convert.ToDateTime(dr["End_time"]).ToString("yyyyMMddHHmmss"));
                item.Add("开始时间年月日时分秒", Convert.ToDateTime(dr["Begin_time"]).ToString("yyyyMMddHHmmss"));

                item.Add("开始时间戳", Helper.GetTimeFix(Convert.ToDateTime(dr["Begin_time"])).ToString());
                item.Add("结束时间戳", Helper.GetTimeFix(Convert.ToDateTime(dr["End_time"])).ToString());

                item.Add("结束时间年-月-日 时:分:秒", Convert.ToDateTime(dr["End_time"]).ToString("yyyy-MM-dd HH:mm:ss"));
                item.Add("开始时间年-月-日 时:分:秒", Convert.ToDateTime(dr["Begin_time"]).ToString("yyyy-MM-dd HH:mm:ss"));

                item.Add("项目ID", dr["teamid"].ToString());
                item.Add("项目名称","<![CDATA["+ dr["teamname"].ToString()+"]]>");
                item.Add("项目状态", GetTeamStateName(GetState(dr)));
                // Drops the first character of the stored path. WWWprefix is joined directly to
                // relative paths, as with "team.aspx" below.
                string tif = dr["image"].ToString();
                if (tif.Length > 0)
                {
                    tif = tif.Substring(1);
                }
                item.Add("商品图片", WWWprefix + tif);
                item.Add("商品名称", "<![CDATA["+dr["productname"].ToString()+"]]>");
                string cn = dr["cityname"].ToString();
                // A national deal gets an empty {城市}, while {城市必} always receives a name.
                if (cn == "全国")
                {
                    cn = string.Empty;
                }
                item.Add("城市", cn);
                if (cn == string.Empty)
                {
                    item.Add("城市必", "全国");
                }
                else
                {
                    item.Add("城市必", cn);
                }
                item.Add("项目地址", WWWprefix + "team.aspx?id=" + dr["teamid"]);
                item.Add("商户名称", "<![CDATA[" + dr["title"].ToString() + "]]>");
                item.Add("商户网站", "<![CDATA[" + dr["homepage"].ToString() + "]]>");
                item.Add("商户联系人", "<![CDATA[" + dr["contact"].ToString() + "]]>");
                item.Add("商户联系电话", "<![CDATA[" + dr["phone"].ToString() + "]]>");
                item.Add("商户联系地址", "<![CDATA[" + dr["address"].ToString() + "]]>");
                item.Add("优惠券过期时间", dr["Expire_time"].ToString());
                item.Add("商圈", "<![CDATA[" + dr["area"].ToString() + "]]>");
                string reps = strrepeat;
                for (int i = 0; i < item.Keys.Count; i++)
                {
                    string key = item.Keys[i];
                    // Matches {key} or {key,n}. Group 3 holds n, so replacing a match with "$3"
                    // yields n, or "" when there is no n.
                    Regex reg1 = new Regex(@"{(" + key + @")}|{(" + key + @"),(\d+)}");
                    MatchCollection ms1 = reg1.Matches(reps);
                    for (int j = 0; j < ms1.Count; j++)
                    {
                        string s = Helper.GetString(item[key], string.Empty);
                        string m2 = reg1.Replace(ms1[j].Value, "$3");
                        bool issub = false;
                        if (m2 != string.Empty)
                        {
                            int cu = Helper.GetInt(m2, 0);
                            if (cu > 0)
                            {
                                // A positive n passes n * 2 as the length to Helper.SubString;
                                // e.g. {商品名称,10} passes 20. The CDATA markers are removed before
                                // cutting and added back afterwards so a marker is never cut.
                                reps = reps.Replace(ms1[j].Value, "<![CDATA[" + Helper.SubString(s.Replace("<![CDATA[", "").Replace("]]>", ""), cu * 2) + "]]>");
                                issub = true;
                            }
                        }
                        if (!issub)
                        {
                            // With no n, or an n of 0, the full value is inserted.
                            reps = reps.Replace(ms1[j].Value, s);
                        }
                    }
                }
                // A national deal is written once per configured city, with 全国 and quanguo swapped
                // for that city's names.
                if ((cn == "全国" || cn.Length == 0) && ascitys.Length > 0)
                {
                    for (int m_c=0;m_c<ascitys.Length;m_c++)
                    {
                        sbresult.Append (reps.Replace("全国", ascitys[m_c]).Replace("quanguo", ascitysen[m_c]));
                    }
                }
                else
                {
                    sbresult.Append(reps);
                }
            }
            string strtr = sbresult.ToString();
            // Every loop block in the template is replaced with the same rendered rows.
            api = reg.Replace(api, strtr);
            for (int i = 0; i < fixtureinfo.Keys.Count; i++)
            {
                string key = fixtureinfo.Keys[i];
                Regex reg1 = new Regex(@"\{(" + key + @")\}|\{(" + key + @"),(\d+)\}");
                MatchCollection ms1 = reg1.Matches(api);
                string s = Helper.GetString(fixtureinfo[key], string.Empty);
                for (int j = 0; j < ms1.Count; j++)
                {

                    string m2 = reg1.Replace(ms1[j].Value, "$3");
                    bool issub = false;
                    if (m2 != string.Empty)
                    {
                        int cu = Helper.GetInt(m2, 0);
                        if (cu > 0)
                        {
                            api = api.Replace(ms1[j].Value, Helper.SubString(s, cu * 2));
                            issub = true;
                        }
                    }
                    if (!issub)
                    {
                        api = api.Replace(ms1[j].Value, s);
                    }
                }
            }
            // A {城市必} left outside the loop defaults to 全国.
            api = api.Replace("{城市必}", "全国");
            Regex regbh = new Regex(@"\{(编号)\}");
            MatchCollection msbh = regbh.Matches(api);
            for (int i = 0; i < msbh.Count;i++)
            {
                // Replaces one occurrence per pass, so numbering runs in document order; e.g. step
                // 1 with three placeholders gives 1, 2, 3.
                api = regbh.Replace(api, (i+step).ToString(),1);
            
            }
            return api;
        }
        private string GetAPI(string name)
        {
            string str = string.Empty;
            if (name == string.Empty)
                return str;
            // Templates are cached by name with a file dependency, so editing the file evicts the
            // entry. A missing file returns an empty string and is not cached.
            object oob = HttpContext.Current.Cache[name];
            if (oob == null)
            {
                string tempAddress2 = Server.MapPath("~/apitemplate/" + name + ".htm");
                if (File.Exists(tempAddress2))
                {
                    str = File.ReadAllText(tempAddress2);
                    HttpContext.Current.Cache.Add(name, str, new System.Web.Caching.CacheDependency(tempAddress2), System.Web.Caching.Cache.NoAbsoluteExpiration, System.Web.Caching.Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.Normal, null);

                }
                return str;
            }
            else
                return oob.ToString();
        }

        protected override void OnLoad(EventArgs e)
        {
            Response.ContentType = "text/xml";
            string key = Helper.GetString(Request["key"], string.Empty);//api key
            string code = Helper.GetString(Request["code"], string.Empty);//输出编码    
            cityename = Helper.GetString(Request["city"], string.Empty);
            if (key != string.Empty)
            {
                string result = GetAPI(key);
                //获得catalog列表
                Regex catalogregex = new Regex(@"<catalogs>(.|\s)+?</catalogs>");
                Match catalogmath = catalogregex.Match(result);
                result = catalogregex.Replace(result, "");
                if (catalogmath.Success)
                {
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        // A null resolver stops the template XML from loading external entities or
                        // DTDs.
                        doc.XmlResolver = null;
                        doc.LoadXml(catalogmath.Value);
                        XmlNodeList nodes = doc.SelectNodes("/catalogs/catalog");
                        for (int i = 0; i < nodes.Count;i++)
                        {
                            // NameValueCollection.Add keeps duplicates, so a repeated name makes
                            // the indexer return its values joined by commas.
                            Classes.Add(nodes[i].Attributes["name"].Value,nodes[i].Attributes["value"].Value );
                        }
                    }
                    catch { }
                }
                //获得ascitys列表
                catalogregex = new Regex(@"<ascitys>(.|\s)+?</ascitys>");
                catalogmath = catalogregex.Match(result);
                result = catalogregex.Replace(result, "");
                if (catalogmath.Success)
                {
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.XmlResolver = null;
                        doc.LoadXml(catalogmath.Value);
                        XmlNode node = doc.SelectSingleNode("/ascitys");
                        if (node.InnerText.Length > 0)
                        {
                            string strit = node.InnerText;
                            ascitys = strit.Split(',');
                        }
                    }
                    catch { }
                }
                //获得asencitys列表
                catalogregex = new Regex(@"<asencitys>(.|\s)+?</asencitys>");
                catalogmath = catalogregex.Match(result);
                result = catalogregex.Replace(result, "");
                if (catalogmath.Success)
                {
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.XmlResolver = null;
                        doc.LoadXml(catalogmath.Value);
                        XmlNode node = doc.SelectSingleNode("/asencitys");
                        if (node.InnerText.Length > 0)
                        {
                            string strit = node.InnerText;
                            ascitysen = strit.Split(',');
                        }
                    }
                    catch { }
                }

                //获取xml查询条数
                catalogregex = new Regex(@"<top>(.|\s)+?</top>");
                catalogmath = catalogregex.Match(result);
                result = catalogregex.Replace(result, "");
                if (catalogmath.Success)
                {
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.XmlResolver = null;
                        doc.LoadXml(catalogmath.Value);
                        XmlNode node = doc.SelectSingleNode("/top");
                        if (node != null)
                        {
                            // A non-numeric value falls back to 0, which means no row limit.
                            top = Helper.GetInt(node.InnerText, 0);
                        }
                    }
                    catch { }
                }
                //序列自身步进值
                catalogregex = new Regex(@"<step>(.|\s)+?</step>");
                catalogmath = catalogregex.Match(result);
                result = catalogregex.Replace(result, "");
                if (catalogmath.Success)
                {
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.XmlResolver = null;
                        doc.LoadXml(catalogmath.Value);
                        XmlNode node = doc.SelectSingleNode("/step");
                        if (node != null)
                        {
                            step = Helper.GetInt(node.InnerText, 1);
                        }
                    }
                    catch { }
                }

                // Only the exact lower-case "gb2312" switches to GB2312; any other value gives
                // UTF-8.
                if (code != "gb2312")
                {
                    result = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n" + result;
                }
                else
                {
                    result = "<?xml version=\"1.0\" encoding=\"GB2312\"?>\r\n" + result;
                    Response.HeaderEncoding = System.Text.Encoding.GetEncoding("GB2312");
                    Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
                }
                Response.Write(ConvertAPI(result));
             }
            // Runs even without a key, which gives an empty text/xml response.
            Response.End();
        }
    }
}
