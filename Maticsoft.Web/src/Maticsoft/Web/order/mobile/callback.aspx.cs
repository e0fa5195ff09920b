using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Model;
using Maticsoft.BLL;
namespace Maticsoft.Web.order.mobile
{
    public class callback : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without orderId the page renders normally; otherwise the id is passed unchanged to
            // the success page.
            if (Request["orderId"] != null)
            {
                Response.Redirect("~/order/success.aspx?id=" + Request["orderId"]);
                Response.End();
            }
        }
    }
}
