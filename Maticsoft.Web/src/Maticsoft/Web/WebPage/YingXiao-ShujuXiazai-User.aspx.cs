using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Web.password;
using Maticsoft.Model;
using Maticsoft.BLL;
using System.Text;
using Wuqi.Webdiyer;
using Utils;

namespace Maticsoft.Web.WebPage
{
    /// <summary>
    /// Marketing export of users. The form lists the cities as checkboxes. A POST with city_id,
    /// newbie and gender returns the matching users as an HTML table, sent as an .xls download.
    /// </summary>
    public class YingXiao_ShujuXiazai_User :tuanWeb.MarketBBasePage
    {
        protected UserControls_FooterControl FooterControl1;
        protected HtmlForm form1;
        protected UserControls_HeaderControl HeaderControl1;
        protected Literal Literal1;
        protected tuan.Web.WebPage.UserControls.YingXiao YingXiao1;

        /// <summary>
        /// city, type and gender are comma-separated lists as posted by checkbox groups. If any of
        /// them is empty, the page redirects back with ERR_NO_DATA.
        /// </summary>
        private void downshuju(string city, string type, string gender)
        {
            StringBuilder sb = new StringBuilder();
            if (city == "" || type == "" || gender == "")
            {
                SetError("-ERR ERR_NO_DATA");
                Response.Redirect("YingXiao_ShujuXiazai_User.aspx");
            }
            else
            {
                sb.Append("<html>");
                sb.Append("<meta http-equiv=content-type content=\"text/html; charset=UTF-8\">");
                sb.Append("<body><table border='1'>");
                sb.Append("<tr>");
                sb.Append("<td>ID</td>");
                sb.Append("<td align='left'>用户ID</td>");
                sb.Append("<td>邮件</td>");
                sb.Append("<td>用户名</td>");
                sb.Append("<td>真实姓名</td>");
                sb.Append("<td>性别</td>");
                sb.Append("<td>QQ号码</td>");
                sb.Append("<td>手机号码</td>");
                sb.Append("<td>邮编</td>");
                sb.Append("<td>地址</td>");
                sb.Append("<td>购买</td>");
                sb.Append("</tr>");
                int i = 1;
                int j;
                string city_id = "";

                // City ids are kept only if they parse as ints, so " 3, x,5" yields "3,5".
                string[] cityarray = city.Split(',');
                string city_list = "";
                int cid;
                for (j = 0; j < cityarray.Length; j++)
                {
                    if (int.TryParse(cityarray[j].Trim(), out cid))
                        city_list = city_list + cid + ",";
                }
                city_list = city_list.TrimEnd(',');

                string[] strarray1 = type.Split(',');

                // Values are quoted with single quotes doubled, so "Y,N" becomes 'Y','N',. The
                // Substring below cuts the trailing comma.
                for (j = 0; j < strarray1.Length; j++)
                {
                    city_id = city_id + "\'" + strarray1[j].Replace("'", "''") + "\',";
                }
                city_id = city_id.Substring(0, city_id.Length - 1);
                string[] strarray2 = gender.Split(',');
                string gender_id = "";
                for (j = 0; j < strarray2.Length; j++)
                {
                    gender_id = gender_id + "\'" + strarray2[j].Replace("'", "''") + "\',";
                }
                gender_id = gender_id.Substring(0, gender_id.Length - 1);
                Maticsoft.BLL.UserInfo ui = new Maticsoft.BLL.UserInfo();
                foreach (Maticsoft.Model.UserInfo item in ui.GetModelList(" City_id in (" + city_list + ") and Newbie in (" + city_id + ") and Gender in (" + gender_id + ")"))
                {
                    sb.Append("<tr>");
                    // i numbers the rows from 1 in output order and does not depend on the user
                    // Id.
                    sb.Append("<td>" + i++.ToString() + "</td>");
                    sb.Append("<td align='left'>" + item.Id + "</td>");
                    sb.Append("<td>" + HttpUtility.HtmlEncode(item.Email) + "</td>");
                    sb.Append("<td>" + HttpUtility.HtmlEncode(item.Username) + "</td>");
                    sb.Append("<td>" + HttpUtility.HtmlEncode(item.Realname) + "</td>");
                    // A gender other than M or F writes no cell, so that row has one column fewer
                    // than the header.
                    if (item.Gender.ToUpper() == "M")
                        sb.Append("<td>男</td>");

                    if (item.Gender.ToUpper() == "F")
                        sb.Append("<td>女</td>");
                    sb.Append("<td>" + item.Qq + "</td>");
                    sb.Append("<td>" + HttpUtility.HtmlEncode(item.Mobile) + "</td>");
                    sb.Append("<td>" + item.Zipcode + "</td>");
                    sb.Append("<td>" + HttpUtility.HtmlEncode(item.Address) + "</td>");
                    // The same rule applies here: a Newbie value other than Y or N writes no
                    // purchase cell.
                    if (item.Newbie.ToUpper() == "Y")
                        sb.Append("<td>购买过</td>");

                    if (item.Newbie.ToUpper() == "N")
                        sb.Append("<td>未购买</td>");
                    sb.Append("</tr>");
                }
                sb.Append("</table></body></html>");
                // Headers and buffered output are cleared so only the table reaches the client.
                // Response.End stops the rest of the page from rendering.
                Response.ClearHeaders();
                Response.Clear();
                Response.Expires = 0; //对页面缓存设为零,要不然有时数据文件只有最早生成的内容，后面的数据不会保存进去。
                Response.Buffer = true;
                Response.AddHeader("Accept-Language", "zh-tw");
                // The file name carries today's date, as in user_yyyy-MM-dd.xls, URL-encoded as
                // UTF-8.
                Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode(@"user_" + DateTime.Now.ToString("yyyy-MM-dd") + ".xls", System.Text.Encoding.UTF8));
                Response.ContentType = "Application/octet-stream";
                Response.Write(sb.ToString());
                Response.End();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The city list is built only on first load. Every POST ends in either a download or a
            // redirect.
            if (!IsPostBack)
            {
                setUser();
            }
            if (Request.HttpMethod == "POST")
            {
                if (Request.Form["city_id"] != null && Request.Form["newbie"] != null && Request.Form["gender"] != null)
                {
                    string city = Request.Form["city_id"].ToString();
                    string typestr = Request.Form["newbie"].ToString();
                    string gender = Request.Form["gender"].ToString();
                    downshuju(city, typestr, gender);
                }
                else
                {
                    SetError("-ERR ERR_NO_DATA");
                    Response.Redirect("YingXiao_ShujuXiazai_User.aspx");
                }
            }

        }
        private void setUser()
        {
            Maticsoft.BLL.Category category = new Maticsoft.BLL.Category();
            StringBuilder sb = new StringBuilder();
            foreach (Maticsoft.Model.Category item in category.GetModelList("Zone='city'"))
            {
                // Every city starts checked, so submitting the form unchanged exports all cities.
                sb.Append("<input type='checkbox' name='city_id' value='" + item.Id + "' checked />&nbsp;" + item.Name + "&nbsp;&nbsp;");
            }
            Literal1.Text = sb.ToString();
        }

    }
}
