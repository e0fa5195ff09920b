namespace tuan.Web.WebPage
{
    public partial class logistic_citys
    {
        protected global::UserControls_FooterControl FooterControl1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::UserControls_HeaderControl HeaderControl1;
        protected global::tuan.Web.WebPage.UserControls.logistics logistics1;
    }
}
