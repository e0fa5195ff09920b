using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Model;
using Maticsoft.BLL;

namespace Maticsoft.Web.WebPage.UserControls
{
    public partial class DiaoCha1 : System.Web.UI.UserControl
    { 

        /// <summary>
        /// Only defers to the base class. The control does no loading of its own.
        /// </summary>
        protected override void  OnLoad(EventArgs e)
        {
 	       base.OnLoad (e);
        }
        
    }
}
