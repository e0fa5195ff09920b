using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Data.SqlClient;
using System.Drawing;
using Maticsoft.DBUtility;
using Maticsoft.Model;
using Maticsoft.BLL;
using Utils;
namespace Maticsoft.Web.partner
{
    /// <summary>
    /// Partner list page: a category tab bar, then partners shown ten per page.
    /// </summary>
    public class index : tuanWeb.FBasePage
    {
        protected Maticsoft.Web.UserControls.blocksubscribe blocksubscribe1;
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected HtmlForm form1;
        protected Literal ltpartne;
        protected Wuqi.Webdiyer.AspNetPager pager;

        public string strNav = "";
        public string strpage;
        public string strWebName = "";
        /// <summary>
        /// 初始化商家分类
        /// </summary>
        private void initNav()
        {
            StringBuilder sb = new StringBuilder();
            string strid = "";
            // No gid, or an empty one, marks the "所有" tab as current and lists every category.
            if (Request["gid"] == null || Request["gid"].ToString() == "")
            {
                strid = "";
                sb.Append("<li class=\"current\"><a href=\"/partner/index.aspx\">所有</a><span></span></li>");
            }
            else
            {
                strid = Request["gid"].ToString();
                sb.Append("<li ><a href=\"/partner/index.aspx\">所有</a><span></span></li>");
            }
            // Category tabs appear only when Catepartner is 1: partner-zone categories with
            // Display 'Y', highest Sort_order first.
            if (ASSystem != null && ASSystem.Catepartner == 1)
            {
                DataSet ds = new Maticsoft.BLL.Category().GetList(" Zone='partner' and Display='Y' order by Sort_order desc");
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        DataRow dr = ds.Tables[0].Rows[i];
                        sb.Append("<li ");
                        // Plain string comparison, so gid "05" does not mark category id 5 as
                        // current.
                        if (strid == dr["id"].ToString())
                        {
                            sb.Append("class=\"current\" ");
                        }
                        sb.Append(" ><a href=\"/partner/index.aspx?gid=" + dr["id"].ToString() + "\">" + dr["Name"].ToString() + "</a><span></span></li>");
                    }
                }
            }
            strNav = sb.ToString();
        }
        /// <summary>
        /// 初始化页面数据
        /// </summary>
        private void initPage()
        {
            StringBuilder sb = new StringBuilder();
            Maticsoft.BLL.Partner bll = new Maticsoft.BLL.Partner();
            string strid = "";
            if (Request["gid"] == null || Request["gid"].ToString() == "")
            {
                strid = "";
            }
            else
            {
                strid = Request["gid"].ToString();
            }
            int recordCount = 0;
            // gid must be empty or pass IsNum before it is appended to the where clause. Otherwise
            // only an error is set and the list and pager are left untouched.
            if (strid != "" && !Utility.IsNum(strid))
            {
                #region Mydebug
                SetError("你输入的参数有误！");
                #endregion 
            }
            else
            {
                #region Mydebug
                string strWhere = " 1=1 ";
                if (strid != "")
                {
                    strWhere += " and Group_id=" + strid;
                }
                if (ASSystem != null && CurrentCity != null)
                {
                    // The city filter applies only when Citypartner is 1 and a current city is
                    // known.
                    if (ASSystem.Citypartner == 1) { strWhere += " and City_id=" + CurrentCity.Id; }
                }
                // recordCount counts every matching row, including partners whose Open is not 'Y'
                // and that are skipped below. A page can therefore show fewer than ten entries
                // while the pager still counts the hidden ones.
                DataSet ds = DbHelperSQL.Page(10, pager.CurrentPageIndex, "Partner", strWhere, "  Create_time desc", "*", out recordCount);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        string id = ds.Tables[0].Rows[i]["ID"].ToString();
                        string title = ds.Tables[0].Rows[i]["Title"].ToString();
                        string tel = ds.Tables[0].Rows[i]["Phone"].ToString();
                        string img = ds.Tables[0].Rows[i]["Image"].ToString();
                        string msg = ds.Tables[0].Rows[i]["Other"].ToString();
                        // Only partners with Open 'Y' (any case) are rendered.
                        if (ds.Tables[0].Rows[i]["Open"].ToString().ToUpper() == "Y")
                        {
                            sb.Append("<li class=\"\">");
                            sb.Append("<h4><a href=\"/partner.aspx?id=" + id + "\" title=\"" + title + "\" target=\"_blank\">" + title + "</a><br/>联系电话：" + tel + "</h4>");
                            sb.Append("<div class=\"pic\">");
                            sb.Append("<a href=\"/partner.aspx?id=" + id + "\" title=\"" + title + "\" target=\"_blank\"><img alt=\"" + title + "\" src=\"" + img + "\" width=\"200\" height=\"121\"></a>");
                            sb.Append("</div>");
                            sb.Append("<div class=\"info\">" + msg + "</div>");
                            sb.Append("</li>");
                        }
                    }
                }
                ltpartne.Text = sb.ToString();
                pager.RecordCount = recordCount;
                #endregion 
            }
        }
        /// <summary>
        /// 初始化网站名称
        /// </summary>
        private void initWebName()
        {
            Maticsoft.BLL.System bll = new Maticsoft.BLL.System();
            string strWhere = "";
            DataSet ds = bll.GetList(strWhere);
            // Only the first System row is read. With no rows strWebName stays empty, and with an
            // empty abbreviation the fixed default name is used.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["abbreviation"] == null || ds.Tables[0].Rows[0]["abbreviation"].ToString() == "")
                {
                    strWebName = "第一团购";
                }
                else
                {
                    strWebName = ds.Tables[0].Rows[0]["abbreviation"].ToString();
                }
            }

        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // On a postback the pager event rebuilds the page instead, so the lists are not built
            // twice.
            if (!Page.IsPostBack)
            {
                initNav();
                initWebName();
                initPage();
            }
        }
        protected void pager_PageChanged(object sender, EventArgs e)
        {
            // All three are rebuilt because nothing is kept between requests, and initPage must
            // read the new CurrentPageIndex.
            initNav();
            initWebName();
            initPage();
        }
    }
}
