namespace Maticsoft.Web.UserControls
{
    public partial class tuanmore
    {
        protected global::Maticsoft.Web.UserControls.blockask blockask1;
        protected global::Maticsoft.Web.UserControls.blockbulletin blockbulletin1;
        protected global::Maticsoft.Web.UserControls.blockbusiness blockbusiness1;
        protected global::tuan.Web.UserControls.blockcomment blockcomment1;
        protected global::Maticsoft.Web.UserControls.blockflv blockflv1;
        protected global::Maticsoft.Web.UserControls.blockinvite blockinvite1;
        protected global::Maticsoft.Web.UserControls.blockshare blockshare1;
        protected global::Maticsoft.Web.UserControls.blocksubscribe blocksubscribe1;
        protected global::Maticsoft.Web.UserControls.blockvote blockvote1;
        protected global::UserControls_CFooterControl CFooterControl1;
        protected global::UserControls_CHeaderControl CHeaderControl1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::tuan.Web.UserControls.uc_Location uc_Location1;
    }
}
