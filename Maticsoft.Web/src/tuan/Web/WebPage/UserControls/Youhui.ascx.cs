using System;
using System.Web;
using System.Web.UI;
namespace tuan.Web.WebPage.UserControls
{
    /// <summary>
    /// 优惠券——功能柱
    /// </summary>
    public partial class Youhui : System.Web.UI.UserControl
    {
    }
}
