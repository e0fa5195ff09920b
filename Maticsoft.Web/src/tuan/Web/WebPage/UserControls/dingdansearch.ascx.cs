using System;
using System.Data;
using Utils;

namespace tuan.Web.WebPage.UserControls
{
    public class dingdansearch : System.Web.UI.UserControl
    {
        #region 检索字符串汇合
        public string GetUrl()
        {
            return url;
        }
        /// <summary>
        /// This builds the WHERE fragment and the paging URL together. Call it once per instance:
        /// it appends to the url field, and GetUrl returns the result.
        /// </summary>
        public string GetWhereString()
        {
            int key = Utils.Helper.GetInt(Request["key"], 1);
            url += "&key=" + key;
            string strWhere = string.Empty;

             // A POST reads the form and anything else reads the query string. Paging links built
             // below can then replay a posted search as a GET.
             if (Request.HttpMethod == "POST")
                {
                    request_time = Utils.Helper.GetInt(Request.Form["time"], -1);
                    request_selecttype = Utils.Helper.GetInt(Request.Form["selecttype"], -1);
                    request_date = Utils.Helper.GetInt(Request.Form["date"], -1);
                    request_firstTime = Utils.Helper.GetString(Request.Form["firstTime"], string.Empty);
                    request_endTime = Utils.Helper.GetString(Request.Form["endTime"], string.Empty);
                    request_content = Utils.Helper.GetString(Request.Form["searchcontent"], string.Empty);
                    if (SearchExpress)
                        request_express = Utils.Helper.GetInt(Request.Form["express"], 0);
                }
             else
                 {
                     request_time = Utils.Helper.GetInt(Request.QueryString["time"], -1);
                    request_selecttype = Utils.Helper.GetInt(Request.QueryString["selecttype"], -1);
                    request_date = Utils.Helper.GetInt(Request.QueryString["date"], -1);
                    request_firstTime = Utils.Helper.GetString(Request.QueryString["firstTime"], string.Empty);
                    request_endTime = Utils.Helper.GetString(Request.QueryString["endTime"], string.Empty);
                    request_content = Utils.Helper.GetString(Request.QueryString["searchcontent"], string.Empty);
                    if (SearchExpress)//如果允许设置搜索物流
                        request_express = Utils.Helper.GetInt(Request.QueryString["express"], 0);
                }

            // date=1 filters on order_create_time and date=2 on pay_time. Any other value adds no
            // date filter. A bound that does not parse as a date is skipped.
            if (request_date == 1)
            {
                url += "&date=1";
                //创建时间
                if (Utils.Helper.GetDateTime(request_firstTime, DateTime.MinValue) != DateTime.MinValue)
                {
                    // A time of 0–23 narrows each bound to that hour. The digits are literal text
                    // in the format, so time=9 gives "yyyy-MM-dd 9:0:0" and "yyyy-MM-dd 9:59:59".
                    // Without a time, the whole days from 0:0:0 to 23:59:59 are included.
                    if (request_time > -1 && request_time < 24)
                    {
                        this.url += "&firstTime=" + request_firstTime + "&time=" + request_time;
                        strWhere += " and order_create_time>='" + Utils.Helper.GetDateTime(request_firstTime, DateTime.Now).ToString("yyyy-MM-dd " + request_time + ":0:0") + "'";
                    }
                    else
                    {
                        this.url += "&firstTime=" + request_firstTime;
                        strWhere += " and order_create_time>='" + Utils.Helper.GetDateTime(request_firstTime, DateTime.Now).ToString("yyyy-MM-dd 0:0:0") + "'";
                    }
                }
                if (Utils.Helper.GetDateTime(request_endTime, DateTime.MinValue) != DateTime.MinValue)
                {
                    if (request_time > -1 && request_time < 24)
                    {
                        this.url += "&endTime=" + request_endTime;
                        strWhere += " and order_create_time<='" + Utils.Helper.GetDateTime(request_endTime, DateTime.Now).ToString("yyyy-MM-dd " + request_time + ":59:59") + "'";
                    }
                    else
                    {
                        this.url += "&endTime=" + request_endTime;
                        strWhere += " and order_create_time<='" + Utils.Helper.GetDateTime(request_endTime, DateTime.Now).ToString("yyyy-MM-dd 23:59:59") + "'";
                    }
                }
            }
            if (request_date == 2)
            {
                url += "&date=2";
                if (Utils.Helper.GetDateTime(request_firstTime, DateTime.MinValue) != DateTime.MinValue)
                {
                    if (request_time > -1 && request_time < 24)
                    {
                        this.url += "&firstTime=" + request_firstTime + "&time=" + request_time;
                        strWhere += " and pay_time>='" + Utils.Helper.GetDateTime(request_firstTime, DateTime.Now).ToString("yyyy-MM-dd " + request_time + ":0:0") + "'";
                    }
                    else
                    {
                        this.url += "&firstTime=" + request_firstTime;
                        strWhere += " and pay_time>='" + Utils.Helper.GetDateTime(request_firstTime, DateTime.Now).ToString("yyyy-MM-dd 0:0:0") + "'";
                    }
                }
                if (Utils.Helper.GetDateTime(request_endTime, DateTime.MinValue) != DateTime.MinValue)
                {
                    if (request_time > -1 && request_time < 24)
                    {
                        this.url += "&endTime=" + request_endTime;
                        strWhere += " and pay_time<='" + Utils.Helper.GetDateTime(request_endTime, DateTime.Now).ToString("yyyy-MM-dd " + request_time + ":59:59") + "'";
                    }
                    else
                    {
                        this.url += "&endTime=" + request_endTime;
                        strWhere += " and pay_time<='" + Utils.Helper.GetDateTime(request_endTime, DateTime.Now).ToString("yyyy-MM-dd 23:59:59") + "'";
                    }
                }
            }
            // Text comparisons use the content with its single quotes doubled. Cases 3 and 4 parse
            // it as an integer, and non-numeric text becomes 0. A selecttype outside 1–7 adds no
            // condition but is still written to the URL.
            if (request_content.Length > 0)
            {
                string safeContent = request_content.Replace("'", "''");
                switch (request_selecttype)
                {
                    case 1:
                        strWhere += " and user_id in(select id from [user] where Username='" + safeContent + "')";
                        break;
                    case 2:
                        strWhere += " and user_id in(select id from [user] where email='" + safeContent + "')";
                        break;
                    case 3:
                        strWhere += " and order_id=" + Utils.Helper.GetInt(request_content, 0);
                        break;
                    case 4:
                        strWhere += " and (team_id=" + Utils.Helper.GetInt(request_content, 0) + " or order_id in(select order_id from orderdetail where teamid=" + Utils.Helper.GetInt(request_content, 0) + "))";
                        break;
                    case 5:
                        // The pay id is split on "as", and at least three parts are needed. For
                        // example, "12as34as56as7" matches pay_id values starting with
                        // "12as34as56as". Fewer parts add no condition.
                        string[] sprpayidarray = safeContent.Split(new string[] { "as" }, StringSplitOptions.RemoveEmptyEntries);
                        if (sprpayidarray.Length >= 3)
                        {
                            strWhere += " and pay_id like '" + sprpayidarray[0] + "as" + sprpayidarray[1] + "as" + sprpayidarray[2] + "as%'";
                        }
                        break;
                    case 6:
                        strWhere += " and Express_no='" + safeContent + "'";
                        break;
                    case 7:
                        strWhere += " and order_mobile='" + safeContent + "'";
                        break;
                }
                url += "&selecttype=" + request_selecttype;
                // The URL carries the raw content encoded, not the quote-doubled copy, so the next
                // request repeats the same search.
                this.url += "&searchcontent=" + Server.UrlEncode(request_content);
            }
            if (SearchExpress)
            {
                // The list is emptied and rebuilt here so the chosen carrier is marked selected.
                // Because express is then non-empty, the Express getter returns this version
                // instead of building its own.
                express = string.Empty;
                url += "&express=" + request_express;

                DataTable dt = new DataTable();
                // This counts paid orders with a carrier set that are not yet marked as printed,
                // grouped per carrier.
                using (tuanDataBase db = new tuanDataBase(false))
                    dt = db.SqlExecDatatable("select t.Id,t.Name,COUNT(*) as num from (select id,name from Category where zone='express')t left join [Order] on(t.Id=[Order].Express_id) where [Order].State='pay' and express='Y' and [Order].Express_id>0 and isnull([Order].Express_xx,'')<>'已打印' group by t.Id,t.Name");

                // The blank option has value 0, and only a value above 0 adds an express_id
                // condition.
                express += "<option value='0'></option>";
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Utils.DataRowObject dro = new Utils.DataRowObject(dt.Rows[i]);
                    if (dro.ToInt("id") == request_express) //如果是选中项
                    {
                        express += "<option selected value='" + dro["id"] + "'>" + dro["name"] + "(" + dro["num"] + ")</option>";
                    }
                    else
                    {
                        express += "<option value='" + dro["id"] + "'>" + dro["name"] + "(" + dro["num"] + ")</option>";
                    }
                }

                if (request_express > 0)//如果选择了物流方式
                    strWhere += " and express_id=" + request_express;
            }
            // "{0}" is left for the page number to be filled in later. The leading "&" then
            // becomes "?", for example "&key=1&page={0}" becomes "?key=1&page={0}". The current
            // query is stripped from the absolute URL before this one is appended.
            url += "&page={0}";
            url = "?" + url.Substring(1);
            if (Request.Url.Query.Length > 0)
            {
                url = Request.Url.AbsoluteUri.Replace(Request.Url.Query, "") + this.url;
            }
            else
            {
                url = Request.Url.AbsoluteUri + this.url;
            }
            // "1=1" lets every fragment start with " and ", and the result is never empty.
            return " 1=1 " + strWhere;
        }
        #endregion 检索字符串汇合
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        #region 成员变量
        string url = string.Empty;
        protected int request_date = -1;
        protected string request_firstTime = string.Empty;
        protected string request_endTime = string.Empty;
        protected int request_time = -1;
        protected int request_selecttype = -1;
        protected string request_content = string.Empty;
        protected int request_express = 0;
        string express = string.Empty;
        #endregion 成员变量
        #region 属性
        public string Express
        {
            get
            {
                // If GetWhereString has not already filled the list, it is built lazily here with
                // no selected option.
                if (express == string.Empty)
                {
                    DataTable dt = new DataTable();
                    using (tuanDataBase db = new tuanDataBase(false))
                        dt = db.SqlExecDatatable("select t.Id,t.Name,COUNT(*) as num from (select id,name from Category where zone='express')t left join [Order] on(t.Id=[Order].Express_id) where [Order].State='pay' and express='Y' and [Order].Express_id>0 and isnull([Order].Express_xx,'')<>'已打印' group by t.Id,t.Name");

                    express += "<option value='0'></option>";
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        Utils.DataRowObject dro = new Utils.DataRowObject(dt.Rows[i]);
                        express += "<option value='" + dro["id"] + "'>" + dro["name"] + "(" + dro["num"] + ")</option>";
                    }
                }
                return express;
            }
        }
        public bool SearchExpress { get; set; }
        #endregion 属性
    }
}
