/*
 * Loads one order's admin remark, chosen by the id query value, and turns it into a table for the
 * page to render; when the id is not positive or no row comes back, the table stays empty.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Utils;

namespace tuan.Web.WebPage.ajaxPage
{
    public partial class manage_getorder_adminremark : tuanWeb.BBasepage
    {
        /// <summary>
        /// Starts as an empty table, so the page markup has something to read even when no remark
        /// is loaded.
        /// </summary>
        protected DataTable adminremark = new DataTable();
        protected void Page_Load(object sender, EventArgs e)
        {
            // 0 is the fallback value, and the check below rejects it.
            int id = Helper.GetInt(Request.QueryString["id"], 0);
            if (id > 0)
            {
                DataRowObject dro = null;
                using (tuanDataBase database = new tuanDataBase(false))
                {
                    dro = database.SqlExecDataRow("select adminremark from [order] where id=" + id);
                }
                if (dro != null)
                {
                    // The raw column value is passed in unchanged, and the helper decides how it
                    // becomes rows.
                    adminremark = WebSiteHelper.GetOrder_AdminReMark(dro["adminremark"]);
                }
            }

        }
    }
}
