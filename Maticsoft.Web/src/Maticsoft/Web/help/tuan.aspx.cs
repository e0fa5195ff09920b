using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.DBUtility;
using tuanWeb;
using System.IO;//Path
using System.Text;


namespace Maticsoft.Web.help
{
    public class tuan : tuanWeb.FBasePage
    {
        protected Maticsoft.Web.UserControls.blockbusiness blockbusiness1;
        protected Maticsoft.Web.UserControls.blocksubscribe blocksubscribe1;
        protected Maticsoft.Web.UserControls.blockvote blockvote1;
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        public string strNav = "";
        public string strValue = "";
        public string strWebName = "";

        /// <summary>
        /// Builds the help tab list into strNav. The tab whose key equals the "type" query value
        /// gets class "current". When "type" is missing or empty, the tour tab is current. An
        /// unrecognised value marks no tab current.
        /// </summary>
        private void initNavigation()
        {
            StringBuilder a = new StringBuilder();
            string strAb ="";
            // strAb stays empty when ASSystem is null, so the tab labels still render without the
            // abbreviation.
            if (ASSystem != null)
            {
                 strAb=ASSystem.abbreviation;
            }
             
                
            if (Request["type"] != null && Request["type"].ToString() != "")
            {
                //获取当前显示的模块代码
                string open = Request["type"].ToString();
                if (open == "tour")
                {
                    a.Append("<li class=\"current\"><a href=\"/help/tour.aspx?type=tour\">玩转"+ strAb + "</a><span></span></li>");
                }
                else
                {
                    a.Append("<li ><a href=\"/help/tour.aspx?type=tour\">玩转" + strAb + "</a><span></span></li>");
                }

                if (open == "faqs")
                {
                    a.Append("<li class=\"current\"><a href=\"/help/faqs.aspx?type=faqs\">常见问题</a><span></span></li>");
                }
                else
                {
                    a.Append("<li><a href=\"/help/faqs.aspx?type=faqs\">常见问题</a><span></span></li>");
                }
                if (open == "1tuan")
                {
                    a.Append("<li class=\"current\"><a href=\"/help/1tuan.aspx?type=1tuan\">什么是"+ strAb + "</a><span></span></li>");
                }
                else
                {

                    a.Append("<li><a href=\"/help/1tuan.aspx?type=1tuan\">什么是" + strAb + "</a><span></span></li>");
                }
                if (open == "api")
                {
                    a.Append("<li class=\"current\"><a href=\"/help/api.aspx?type=api\">开发api</a><span></span></li>");
                }
                else
                {
                    a.Append("<li ><a href=\"/help/api.aspx?type=api\">开发api</a><span></span></li>");
                }
                if (open == "pendant")
                {
                    a.Append("<li class=\"current\"><a href=\"/help/pendant.aspx?type=pendant\">团购挂件</a><span></span></li>");
                }
                else
                {
                    a.Append("<li ><a href=\"/help/pendant.aspx?type=pendant\">团购挂件</a><span></span></li>");
                }
            }
            else
            {

                a.Append("<li class=\"current\"><a href=\"/help/tour.aspx?type=tour\">玩转" + strAb + "</a><span></span></li>");
                a.Append("<li><a href=\"/help/faqs.aspx?type=faqs\">常见问题</a><span></span></li>");
                a.Append("<li ><a href=\"/help/1tuan.aspx?type=1tuan\">什么是" + strAb + "</a><span></span></li>");
                a.Append("<li ><a href=\"/help/api.aspx?type=api\">开发api</a><span></span></li>");
                a.Append("<li ><a href=\"/help/pendant.aspx?type=pendant\">团购挂件</a><span></span></li>");
            }



            strNav = a.ToString();
        }


        /// <summary>
        /// Loads the page body from the Page row with id help_tuan. strValue stays empty when no
        /// row matches.
        /// </summary>
        private void initPage()
        {
            Maticsoft.BLL.Page bll = new Maticsoft.BLL.Page();
            string wStr = " id='help_tuan'";
            DataSet oldPageDS = bll.GetList(wStr);

            if (oldPageDS != null && oldPageDS.Tables.Count > 0 && oldPageDS.Tables[0].Rows.Count > 0)
            {
                strValue = oldPageDS.Tables[0].Rows[0]["Value"].ToString();
            }
        }


        /// <summary>
        /// Only the first System row is read. A blank or missing abbreviation falls back to a fixed
        /// default name. With no rows at all, strWebName stays empty.
        /// </summary>
        private void initWebName()
        {
            Maticsoft.BLL.System bll = new Maticsoft.BLL.System();

            string wStr = "";
            DataSet dsSystem = bll.GetList(wStr);
            if (dsSystem != null && dsSystem.Tables.Count > 0 && dsSystem.Tables[0].Rows.Count > 0)
            {
                if (dsSystem.Tables[0].Rows[0]["abbreviation"] == null || dsSystem.Tables[0].Rows[0]["abbreviation"].ToString() == "")
                {
                   strWebName = "1团团购";
                }
                else
                {
                   strWebName = dsSystem.Tables[0].Rows[0]["abbreviation"].ToString();
                }
            }

            
        }



        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // These are plain fields, not view state, so on a postback nav, body and name keep
            // their empty initial values.
            if (!Page.IsPostBack)
            {
                initNavigation();
                initPage();
                initWebName();
            }


        }
    }
}
