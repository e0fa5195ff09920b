namespace Maticsoft.Web.UserControls
{
    public partial class team_view_seconds1
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::UserControls_CHeaderControl CHeaderControl1;
        protected global::blockflv blockflv1;
        protected global::blockshare blockshare1;
        protected global::blockask blockask1;
        protected global::blockbulletin blockbulletin1;
        protected global::blockothersseconds blockothersseconds1;
        protected global::blockvote blockvote1;
        protected global::blockinvite blockinvite1;
        protected global::blockbusiness blockbusiness1;
        protected global::blocksubscribe blocksubscribe1;
        protected global::UserControls_CFooterControl CFooterControl1;
    }
}
