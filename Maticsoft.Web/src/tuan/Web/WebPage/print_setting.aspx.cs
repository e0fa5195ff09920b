using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Maticsoft.DBUtility;
namespace tuan.Web.WebPage
{
    public partial class print_setting : tuanWeb.SystemBBasePage
    {
        protected bool hasData = false;
        /// <summary>
        /// The query and the pager both use this size, so page 2 shows rows 31 to 60.
        /// </summary>
        protected int PageSize = 30;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            HeaderControl1.Select="fuwu";          
            logistics1.SetType(0);
            if (!Page.IsPostBack)          
            {
                // Postbacks skip this first bind. Page changes rebind through
                // AspNetPager2_PageChanging.
                bind(1);
            }
        }
        protected void AspNetPager2_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            this.bind(e.NewPageIndex);       
        }
        protected void bind(int page)
        {
            Pagers pagers=GetPrintTemplateData(page);
            DataTable table= pagers.MyData;
            // With no rows, hasData stays false and the pager settings are not touched.
            if (table.Rows.Count > 0)
            {
                hasData = true;
                repeater_datalist.DataSource =table;
                repeater_datalist.DataBind();
                AspNetPager2.PageSize = this.PageSize;
                AspNetPager2.RecordCount = pagers.TotalRecords;
                AspNetPager2.CurrentPageIndex = page;
            }
        }
        protected Pagers GetPrintTemplateData(int page)
        {
            // Pages below 1 are set to 1, so 0 or -3 both return the first 30 rows.
            if (page < 1)
            {
                page = 1;            
            }
            return DbHelperSQL.SelectByPager("*",string.Empty,"id asc",page,this.PageSize,"template_print",string.Empty,string.Empty);       
        }
    }
}
