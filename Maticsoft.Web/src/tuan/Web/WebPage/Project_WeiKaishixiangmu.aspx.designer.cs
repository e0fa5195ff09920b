namespace tuan.Web.WebPage
{
    public partial class Project_WeiKaishixiangmu
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::UserControls_HeaderControl HeaderControl1;
        protected global::Maticsoft.Web.WebPage.UserControls.Project Project1;
        protected global::tuan.Web.UserControls.uc_TeamTitle uc_TeamTitle1;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
        protected global::UserControls_FooterControl FooterControl1;
    }
}
