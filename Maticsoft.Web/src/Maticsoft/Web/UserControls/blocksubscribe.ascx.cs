using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using tuanWeb;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.DBUtility;

namespace Maticsoft.Web.UserControls
{
    public partial class blocksubscribe : tuanWeb.BaseUserControl
    {
        protected override void OnLoad(EventArgs e)
        {
            // The base call keeps the inherited BaseUserControl load behaviour and Load handlers
            // running.
            base.OnLoad(e);
        }
    }
}
