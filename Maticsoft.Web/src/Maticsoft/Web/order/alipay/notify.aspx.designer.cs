namespace Maticsoft.Web.order.alipay
{
    public partial class notify
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
