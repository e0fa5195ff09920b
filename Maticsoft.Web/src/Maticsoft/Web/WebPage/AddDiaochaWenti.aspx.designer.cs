namespace Maticsoft.Web.WebPage
{
    public partial class DiaoCha_NewPage
    {
        protected global::Maticsoft.Web.WebPage.UserControls.DiaoCha DiaoCha1;
        protected global::UserControls_FooterControl FooterControl1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::UserControls_HeaderControl HeaderControl1;
    }
}
