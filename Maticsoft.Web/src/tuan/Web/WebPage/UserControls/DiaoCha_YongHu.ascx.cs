using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Maticsoft.Model;
using Maticsoft.BLL;

namespace tuan.Web.WebPage.UserControls
{
    public class YongHu : System.Web.UI.UserControl
    {
        /// <summary>
        /// Empty handler, so loading this control runs no code-behind logic.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
