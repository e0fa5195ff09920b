namespace tuan.Web.buy
{
    public partial class list_comments
    {
        protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
        protected global::UserControls_CFooterControl CFooterControl2;
        protected global::UserControls_CHeaderControl CHeaderControl1;
        protected global::tuan.Web.UserControls.comment_right comment_right1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.Literal Literal1;
    }
}
