using System;
using System.Web;
using System.Web.UI;
namespace tuan.Web.WebPage.UserControls
{
    /// <summary>
    /// 打印设置——功能柱
    /// </summary>
    public partial class print : System.Web.UI.UserControl
    {
        protected int selected = 0;

        /// <summary>
        /// Kept in a protected field so the control's markup can read which tab is selected.
        /// </summary>
        public void SetType(int selectedTab)
        {
            selected = selectedTab;
        }
    }
}
