namespace tuan.Web.WebPage
{
    public partial class freightsetting
    {
        protected global::UserControls_HeaderControl HeaderControl1;
        protected global::tuan.Web.WebPage.UserControls.logistics logistics1;
    }
}
