namespace tuan.Web.order.tenpay
{
    public partial class calbackUrl
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
