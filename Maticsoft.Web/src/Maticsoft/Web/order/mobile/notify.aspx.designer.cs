namespace Maticsoft.Web.order.mobile
{
    public partial class notify
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
