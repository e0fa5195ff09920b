using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.DBUtility;
using tuanWeb;

namespace Maticsoft.Web.WebPage.UserControls
{
    /// <summary>
    /// Only the base load runs here; this control adds no load-time behaviour of its own.
    /// </summary>
    public class Index : System.Web.UI.UserControl
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            
        }
    }
}
