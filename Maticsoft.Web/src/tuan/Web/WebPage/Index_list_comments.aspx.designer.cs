namespace tuan.Web.WebPage
{
    public partial class Index_list_comments
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::UserControls_HeaderControl HeaderControl1;
        protected global::Maticsoft.Web.WebPage.UserControls.Index Index1;
        protected global::System.Web.UI.WebControls.TextBox txttitle;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::UserControls_FooterControl FooterControl1;
    }
}
