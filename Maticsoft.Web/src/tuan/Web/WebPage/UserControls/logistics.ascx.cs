using System;
using System.Web;
using System.Web.UI;
namespace tuan.Web.WebPage.UserControls
{
    /// <summary>
    /// 物流设置——功能柱
    /// </summary>
    public partial class logistics : System.Web.UI.UserControl
    {
        protected int selected = 0;

        /// <summary>
        /// Stores the tab index the control highlights; this page set passes 2 for cities and 3 for
        /// fare templates.
        /// </summary>
        public void SetType(int selectedTab)
        {
            selected = selectedTab;
        }
    }
}
