using System;
using System.Data;
using System.Text;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Maticsoft.BLL;
using Maticsoft.Model;
namespace Maticsoft.Web
{
    public partial class feed : tuanWeb.FBasePage
    {    
        public string strInfo = "";
        /// <summary>
        /// Writes an RSS 2.0 feed of teams running right now, newest start first.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                Response.ContentType = "text/xml";
                string wwwprefix = "";
                wwwprefix = Request.Url.AbsoluteUri.Substring(Request.Url.Scheme.Length + 3);//取的Http://开头后的字符
                wwwprefix = Request.Url.Scheme + "://" + wwwprefix.Substring(0, wwwprefix.IndexOf('/'));//取的域名
                // The default "quanguo" matches teams with no category through the query's isnull
                // fallback. An empty ename adds no city filter.
                string ename = Utils.Helper.GetString(Request["ename"], "quanguo");
                if (ename != string.Empty)
                {
                    ename = " and ename='" + ename.Replace("'", "''") + "' ";
                }

                // A team is running when begin_time <= now <= end_time.
                DataTable dt = Maticsoft.DBUtility.DbHelperSQL.SelectByFilter("*", "", "Begin_time desc", "(select * from(select team.*,isnull(Category.ename,'quanguo') as ename,isnull(Category.name,'全国') as cityname from Team left join Category on(Team.City_id=Category.Id) ) t3 where end_time>='" + DateTime.Now.ToString() + "' and begin_time<='" + DateTime.Now.ToString() + "' " + ename + ")t4");
                DateTime buildDate = DateTime.Now;
                if (dt.Rows.Count > 0)
                {
                    // Rows are sorted by Begin_time desc, so this is the newest start. With no
                    // rows it falls back to now.
                    buildDate = Convert.ToDateTime(dt.Rows[0]["begin_time"]);
                }
                StringBuilder output = new StringBuilder();
                output.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n");
                output.Append("<!-- generator=\"http://www.groupdeals.example/ Version 3.9 db \" -->\r\n");
                output.Append("<?xml-stylesheet href=\"\" type=\"text/xsl\"?>\r\n");
                output.Append("<rss version=\"2.0\">\r\n");
                output.Append("<channel>\r\n");
                output.Append("<title><![CDATA[" + ASSystem.sitetitle + "]]></title>\r\n");
                output.Append("<description><![CDATA[" + ASSystem.abbreviation + "]]></description>\r\n");
                output.Append("<link>" + wwwprefix + "</link>\r\n");
                output.Append("<lastBuildDate>" + DateTime.Now.DayOfWeek + "," + buildDate + "</lastBuildDate>\r\n");
                output.Append("<generator>" + ASSystem.Siteversion + "</generator>\r\n");
                output.Append("<image>");
                output.Append("<url>" + wwwprefix + ASSystem.headlogo + "</url>\r\n");
                output.Append("<title><![CDATA[" + ASSystem.sitename + "]]></title>\r\n");
                output.Append("<link>" + ASSystem.sitename + "</link>\r\n");
                output.Append("<description>Feed provided by GroupDeals</description>\r\n");
                output.Append("</image>\r\n");
                string filter=" Team_type='normal' ";
                if (Request["cityid"] != null && Request["cityid"].ToString() != "")
                {
                    filter += " and City_id=" + Request["cityid"].ToString();
                }

                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    { 
                        DataRow dr=dt.Rows[i];
                        //相关项目明细
                        output.Append("<item>");
                        output.Append("<title><![CDATA[" + dr["Title"].ToString() + "]]></title>\r\n");
                        output.Append("<link>" + wwwprefix + "/team.aspx?id=" + dr["id"].ToString() + "</link>\r\n");
                        output.Append("<description><![CDATA[" + dr["Summary"] + "<br/> <img src='"+ wwwprefix + dr["Image"] + "'>" + dr["Detail"] + "<br/>]]></description>\r\n");
                        Maticsoft.Model.UserInfo u = new Maticsoft.BLL.UserInfo().GetModel(int.Parse(dr["User_id"].ToString()));
                        if (u != null)
                        {
                            // The author sits outside CDATA, so it is XML-escaped.
                            output.Append("<author>" + System.Security.SecurityElement.Escape(u.Realname) + "</author>\r\n");
                        }

                        // Teams without a category show the isnull fallback '全国'.
                        output.Append("<city>" + dt.Rows[i]["cityname"].ToString() + "</city>\r\n");
                        output.Append("</item>\r\n");
                    }
                }
                output.Append("</channel>\r\n");
                output.Append("</rss>\r\n");
                // Clear before writing and End after, so only the XML is sent.
                Response.Clear();
                Response.Write(output.ToString());
                Response.End();
            }
    }
  }
}
