namespace Maticsoft.Web.about
{
    public partial class us
    {
        protected global::UserControls_CFooterControl CFooterControl1;
        protected global::UserControls_CHeaderControl CHeaderControl1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
