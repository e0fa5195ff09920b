namespace tuan.Web.WebPage
{
    public partial class Tongji_User
    {
        protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
        protected global::UserControls_CFooterControl CFooterControl1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::UserControls_HeaderControl HeaderControl1;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::tuan.Web.WebPage.UserControls.Tongji Tongji1;
    }
}
