using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Utils;

namespace tuan.Web.WebPage.ajaxPage
{
    public class manage_expressprice:tuanWeb.BBasepage
    {
        protected int id = 0;
        protected decimal oneprice = 0;
        protected decimal twoprice = 0;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            id = Helper.GetInt(Request["id"], 0);//快递方式id
            DataRowObject row = null;
            using (tuanDataBase db = new tuanDataBase(false))
            {
                // id is an int, so only a number is placed in the query text.
                row = db.SqlExecDataRow("select * from expressprice where expressid=" + id);
            }
            // When no expressprice row matches, both prices keep their initial 0.
            if (row != null)
            {
                oneprice = row.ToDecimal("oneprice");//首件默认运费
                twoprice = row.ToDecimal("twoprice");//续件默认运费
            }
        }
    }
}
