namespace tuan.Web.WebPage
{
    public partial class Tongji
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::UserControls_HeaderControl HeaderControl1;
        protected global::tuan.Web.WebPage.UserControls.Tongji Tongji2;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::Wuqi.Webdiyer.AspNetPager AspNetPager2;
        protected global::UserControls_FooterControl FooterControl1;
    }
}
