namespace Maticsoft.Web.WebPage
{
    public partial class SheZhi_GongGaoList
    {
        protected global::UserControls_FooterControl FooterControl1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::UserControls_HeaderControl HeaderControl1;
        protected global::Maticsoft.Web.WebPage.UserControls.SheZhi SheZhi1;
    }
}
