namespace Maticsoft.Web.team
{
    public partial class seconds
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::UserControls_CHeaderControl CHeaderControl1;
        protected global::System.Web.UI.WebControls.Literal ltTeam;
        protected global::Wuqi.Webdiyer.AspNetPager pager;
        protected global::Maticsoft.Web.UserControls.blocksubscribe blocksubscribe1;
        protected global::UserControls_CFooterControl CFooterControl1;
    }
}
