namespace tuan.Web.order.tenpay
{
    public partial class retunUrl
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
