using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Maticsoft.Model;
using System.Text;
using Utils;
using Maticsoft.Web.PageIndex;
using Wuqi.Webdiyer;
using tuanWeb;

namespace tuan.Web.WebPage
{
    public partial class Tongji_User : SystemBBasePage
    {
        Maticsoft.Model.Category cate = new Maticsoft.Model.Category();
        Maticsoft.BLL.Category cateList = new Maticsoft.BLL.Category();
        /// <summary>
        /// The same value is used as the page size for the pager and as the first argument to every
        /// GetList call.
        /// </summary>
        int index = Convert.ToInt32(PageIndex.pageIndex);
        /// <summary>
        /// This starts as a condition that is always true, so that each filter can be appended as "
        /// and ..." without checking whether it is the first.
        /// </summary>
        string sql = " 1=1 ";
        /// <summary>
        /// These three strings are computed once per request in yyyy-MM-dd form. zuo is yesterday,
        /// today is today and Tommorew is tomorrow, and they become the bounds of the quick-date
        /// filters.
        /// </summary>
        protected string today = DateTime.Now.ToString("yyyy-MM-dd");  
        protected string Tommorew = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd"); 
        Maticsoft.Model.UserInfo user = new Maticsoft.Model.UserInfo();
        Maticsoft.BLL.UserInfo userList = new Maticsoft.BLL.UserInfo();
        protected string zuo = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"); 
        /// <summary>
        /// This builds "not in (top N)" paging: for page p it skips the first (p-1)*index Ids in
        /// descending Id order. For example, with index 20 and page 3 the subquery excludes the top
        /// 40 Ids. The subquery reuses the current filter, so the skipped rows come from the same
        /// filtered set.
        /// </summary>
        protected void AspNetPager1_PageChanging(object src, PageChangingEventArgs e)
        {
            sql = sql + " and  Id not in(select top " + (e.NewPageIndex - 1) * index + " Id from [User] where " + sql + " order by Id desc ) ";
            try
            {
              
                getValue(index, 10,sql);
            }
            catch (Exception)
            {
                // Any failure in the query or in rendering is reported with the date-format
                // message, whatever its actual cause.
                SetError("您填写的时间格式有错误,请重新填写");
            }
        }

        /// <summary>
        /// Header row of the user table. Its seven columns must stay in the same order as the cells
        /// that getValue writes for each row.
        /// </summary>
        private void getName()
        {
            StringBuilder sb1 = new StringBuilder();
            sb1.Append("<tr >");
            sb1.Append("<td width='20px'>ID</td>");
            sb1.Append("<td width='200px'>Email/用户名</td>");
            sb1.Append("<td width='100px' nowrap>姓名/城市</td>");
            sb1.Append("<td width='120px'>注册时间</td>");
            sb1.Append("<td width='200px'>来源地址</td>");
            sb1.Append("<td width='100px'>联系电话</td>");
            sb1.Append("<td width='160px'>操作</td>");
            sb1.Append("</tr>");
            Literal1.Text = sb1.ToString();
        }

        /// <summary>
        /// Restores the filter that setState stored in the session. This lets the filter survive
        /// later postbacks, such as a page change.
        /// </summary>
        private void getState()
        {
            if (Session["value"] == null)
            {
                // With nothing stored, the filter is left as it is.
                sql = sql ?? "";

            }
            else
            {
                sql = Session["value"].ToString();
                // The displayed range is replaced only when both bounds are stored and neither is
                // empty. The quick buttons store only one of the two keys.
                if (Session["zuo"] != null && Session["today"] != null && Session["zuo"].ToString() != "" && Session["today"].ToString() != "")
                {
                    zuo = Session["zuo"].ToString();
                    today = Session["today"].ToString();
                }
            }
        }

        /// <summary>
        /// Writes one table row per user returned for the given filter into Literal2. The cells
        /// must match the header order set in getName.
        /// </summary>
        private void getValue(int index, int page, string str)
        {
            StringBuilder sb2 = new StringBuilder();
            int fontChange = 0;

            foreach (Maticsoft.Model.UserInfo User in userList.GetList(index, page, str))
            {
                // The first row (counter 0) gets the 'alt' class, and the rows alternate from
                // there.
                if (fontChange % 2 != 0)
                {
                    sb2.Append("<tr>");

                }
                else
                {
                    sb2.Append("<tr class='alt'>");
                }
                fontChange++;
                sb2.Append("<td>" + User.Id + "</td>");
                sb2.Append("<td>");
                // An empty email still writes the "/" separator, so the cell always reads
                // "email/username".
                if (User.Email != "")
                {
                    sb2.Append(HttpUtility.HtmlEncode(User.Email) + "/");
                }
                else
                {
                    sb2.Append("&nbsp;/");
                }
                sb2.Append(HttpUtility.HtmlEncode(User.Username ?? ""));
                sb2.Append("</td>");

                // One category lookup is made per rendered row.
                cate = cateList.GetModel(User.City_id);

                // Covers all four combinations of an empty or present real name and a found or
                // missing city. The cell is blank only when both are absent.
                if (User.Realname != "" && cate != null)
                {
                    sb2.Append("<td>" + HttpUtility.HtmlEncode(User.Realname) + "/" + cate.Name + "</td>");
                }
                else if (User.Realname == "" && cate != null)
                {
                    sb2.Append("<td>" + cate.Name + "</td>");
                }
                else if (User.Realname != "" && cate == null)
                {
                    sb2.Append("<td>" + HttpUtility.HtmlEncode(User.Realname) + "</td>");
                }
                else
                {
                    sb2.Append("<td>&nbsp;</td>");
                }
                sb2.Append("<td>" + User.Create_time + "</td>");

                if (User.IP_Address != "")
                {
                    // This literal marker value is shown in red as plain text, without a link.
                    if (User.IP_Address == "自行输入网址")
                    {
                        sb2.Append("<td style='color:red;'>自行输入网址</td>");
                    }
                    else
                    {
                        string ipText = HttpUtility.HtmlEncode(User.IP_Address);
                        string ipHref = (User.IP_Address.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || User.IP_Address.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) ? ipText : "#";
                        sb2.Append("<td><div style='width:140px; overflow: hidden;';overflow:'hidden'><a target='_blank' href='" + ipHref + "' alt='" + ipText + "'>" + ipText + "</a></td></td>");
                    }
                }
                else
                {
                    sb2.Append("<td>&nbsp;</td>");
                }

                if (User.Mobile != "")
                {
                    sb2.Append("<td>" + HttpUtility.HtmlEncode(User.Mobile) + "</td>");
                }
                else
                {
                    sb2.Append("<td>&nbsp;</td>");
                }
                sb2.Append("<td>");
                // The details link passes the numeric user Id to the ajax manage endpoint.
                sb2.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=userview&Id=" + User.Id + "'>详情</a>");
                sb2.Append("</td>");
            }
            Literal2.Text = sb2.ToString();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            HeaderControl1.Select = "tongji";
            // The date picker script is added to the page header on every request, including
            // postbacks.
            Page.Header.Controls.Add(new LiteralControl("<script src='" + WebRoot + "upfile/js/datePicker/WdatePicker.js'></script>\r\n"));
            getName();
            // On a first GET, a stored filter is discarded, but only when all three session keys
            // exist. Otherwise the keys are left in place.
            if (!IsPostBack)
            {
                sql = sql ?? "";
                if (Session["zuo"] != null && Session["today"] != null && Session["value"] != null)
                {
                    Session.Remove("zuo");
                    Session.Remove("today");
                    Session.Remove("value");
                }
            }
            else if (Request.HttpMethod == "POST")
            {
                // setState must run first: it appends any new filter and stores it, and getState
                // then reads the stored filter back.
                setState();
                getState();
            }
            try
            {
                // The rows and the pager total are computed from the same filter, so the page
                // count matches the rows shown.
                getValue(index, 10, sql);
                pageSum(sql, index);
            }
            catch (Exception)
            {
                SetError("您填写的时间格式有错误,请重新填写");
            }

        }

        /// <summary>
        /// Every bind resets the pager to page 1. The total comes from loading the full model list
        /// for the filter and counting it.
        /// </summary>
        private void pageSum(string where, int count)
        {
            AspNetPager1.AlwaysShow = true;
            AspNetPager1.CurrentPageIndex = 1;
            AspNetPager1.PageSize = count;
            AspNetPager1.RecordCount = userList.GetModelList(where).Count;
            AspNetPager1.DataBind();
        }

        private void setState()
        {
            string str; 
            // Each button check is independent and appends to the current filter. If more than one
            // is present in a post, the conditions are combined with "and".
            if (Request.Form["today"] != null && Request.Form["today"].ToString() != "")
            {
                str = sql;
                // Today's range runs from today 00:00 to tomorrow 00:00. The value is stored under
                // "value", and Session.Add replaces any existing value for the key.
                sql = str + " and Create_time between '" + today + "' and '" + Tommorew + "'  ";
                Session.Add("value", sql);
                Session.Add("zuo", zuo);

            }

            if (Request.Form["beforeDay"] != null && Request.Form["beforeDay"].ToString() != "")
            {
                str = sql;
                // Yesterday's range runs from yesterday 00:00 to today 00:00.
                sql = str + " and Create_time between '" + zuo + "' and '" + today + "'  ";
                Session.Add("value", sql);
                Session.Add("today", today); 

            }
            if (Request.Form["search"] != null && Request.Form["before"] != null && Request.Form["last"] != null && Request.Form["before"].ToString() != "" && Request.Form["last"].ToString() != "")
            {
                DateTime beforeDate;
                DateTime lastDate;
                // Both bounds must parse. Otherwise no condition is added and the date error is
                // shown.
                if (DateTime.TryParse(Request.Form["before"], out beforeDate) && DateTime.TryParse(Request.Form["last"], out lastDate))
                {
                    str = sql;
                    // The range runs from 00:00:01 on the first day to 23:59:59 on the last day.
                    // Searching a single day means entering the same date in both fields.
                    sql = str + " and Create_time between '" + beforeDate.ToString("yyyy-MM-dd") + " 00:00:01' and '" + lastDate.ToString("yyyy-MM-dd") + " 23:59:59' ";
                    Session.Add("value", sql);
                    // The raw form strings are stored, not the parsed dates, and getState later
                    // shows them as they were typed.
                    Session.Add("zuo", Request.Form["before"].ToString());
                    Session.Add("today", Request.Form["last"].ToString());
                }
                else
                {
                    SetError("您填写的时间格式有错误,请重新填写");
                }
            }

        }
    }
}
