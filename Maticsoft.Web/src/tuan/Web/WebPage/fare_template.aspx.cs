using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Maticsoft.DBUtility;
using Utils;



namespace tuan.Web.WebPage
{
    public class fare_template :tuanWeb.SystemBBasePage
    {
        protected Wuqi.Webdiyer.AspNetPager AspNetPager2;
        protected UserControls_FooterControl FooterControl1;
        protected HtmlForm form1;
        protected HtmlHead Head1;
        protected UserControls_HeaderControl HeaderControl1;
        protected tuan.Web.WebPage.UserControls.logistics logistics1;
        protected Repeater repeater_datalist;

        protected bool hasData = false;

        protected int PageSize = 30;

        protected void AspNetPager2_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            bind(e.NewPageIndex);
        }
        /// <summary>
        /// Fills the repeater and pager for one page. When the page returns no rows, hasData stays
        /// false and the repeater and pager keep their previous state.
        /// </summary>
        protected void bind(int page)
        {


            Pagers pagers = this.GetPrintTemplateData(page);
            DataTable dt = pagers.MyData;

            if (dt.Rows.Count > 0)
            {

                hasData = true;
                repeater_datalist.DataSource = dt;
                repeater_datalist.DataBind();

                // The pager is only updated when rows exist, so an empty result leaves its record
                // count untouched.
                AspNetPager2.PageSize = PageSize;
                AspNetPager2.RecordCount = pagers.TotalRecords;
                AspNetPager2.CurrentPageIndex = page;

            }


        }

        protected Pagers GetPrintTemplateData(int page)
        {

            // Pages below 1 are clamped to 1, and pages past the end are passed through unchanged.
            if (page < 1)
            {
                page = 1;
            }


            return DbHelperSQL.SelectByPager("*", string.Empty, "id asc", page, PageSize, "faretemplate", string.Empty, string.Empty);

        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.HeaderControl1.Select = "fuwu";
            logistics1.SetType(3);
            // Only the first request binds here. Later postbacks rebind through the pager event or
            // the delete command.
            if (!Page.IsPostBack)
            {
                this.bind(1);
            }


        }



        protected void repeater_datalist_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            string msg = string.Empty;

            if (e.CommandName == "Delete")
            {
                Label ltlId = e.Item.FindControl("key") as Label;
                // The item template's "key" label carries the template id, and Convert.ToInt32
                // throws if the text is not numeric.
                int fareID = Convert.ToInt32(ltlId.Text);
                msg = ActionHelper.Manager_DeletefareTemplate(fareID, AsUser.Id);

                // The list is rebound at the current page index before the alert is registered.
                bind(this.AspNetPager2.CurrentPageIndex);

                // An empty message from the delete helper means the delete succeeded.
                if (msg.Length == 0)
                {
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "ok", "<script>alert('删除运费模版" + fareID + "成功');</script>");

                }
                else
                {
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "ok", "<script>alert('" + msg + "');</script>");

                }

            }


        }




    }
}
