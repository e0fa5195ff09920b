namespace Maticsoft.Web.help
{
    public partial class api
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::UserControls_CHeaderControl CHeaderControl1;
        protected global::tuan.Web.UserControls.helpmenu helpmenu1;
        protected global::Maticsoft.Web.UserControls.blockbusiness blockbusiness1;
        protected global::Maticsoft.Web.UserControls.blocksubscribe blocksubscribe1;
        protected global::UserControls_CFooterControl CFooterControl1;
    }
}
