using System;
using System.Data;
namespace Maticsoft.Web.help
{
   /// <summary>
    /// 功能:消费指南——第一团购指南
    /// </summary>
    public partial class tour : tuanWeb.FBasePage
    {
        public string strValue = "",strWebName="";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!this.Page.IsPostBack)
            {
                //加载静态信息内容
                initPage();
                initWebName();
            }
        }


          /// <summary>
        /// 初始化页面
        /// </summary>
        private void initPage()
        {
            //加载消费指南信息
            Maticsoft.BLL.Page Bpage = new Maticsoft.BLL.Page();
            // The guide text is the page row whose id is 'help_tour'; only the first matching row
            // is used.
            string strWhere = " id='help_tour'";
            DataSet set = Bpage.GetList(strWhere);
            if (set != null && set.Tables.Count > 0 && set.Tables[0].Rows.Count > 0)
            {
                // Stored escaped quotes (\") are turned back into plain quotes before rendering.
                strValue = set.Tables[0].Rows[0]["Value"].ToString().Replace("\\\"","\"");
            }
        }

        /// <summary>
        /// 初始化网站名
        /// </summary>
        private void initWebName()
        {
            Maticsoft.BLL.System syslogic=new Maticsoft.BLL.System();
            string strWhere = "";
            DataSet set = syslogic.GetList(strWhere);
            if (set != null && set.Tables.Count > 0 && set.Tables[0].Rows.Count > 0)
            {
                // Only the first system row is read. A null or empty abbreviation falls back to
                // the default site name, and with no row at all strWebName stays "".
                if ( set.Tables[0].Rows[0]["abbreviation"] == null || set.Tables[0].Rows[0]["abbreviation"].ToString() == "")
                {
                    strWebName = "第一团购";
                }
                else
                {
                    strWebName = set.Tables[0].Rows[0]["abbreviation"].ToString();
                }
            }
        }


    }
}
