namespace Maticsoft.Web.help
{
    public partial class tour
    {
        protected global::Maticsoft.Web.UserControls.blockbusiness blockbusiness1;
        protected global::Maticsoft.Web.UserControls.blocksubscribe blocksubscribe1;
        protected global::Maticsoft.Web.UserControls.blockvote blockvote1;
        protected global::UserControls_CFooterControl CFooterControl1;
        protected global::UserControls_CHeaderControl CHeaderControl1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::tuan.Web.UserControls.helpmenu helpmenu1;
    }
}
