namespace tuanWeb
{
    public partial class WebPage_DiaoCha_Wenti
    {
        protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
        protected global::UserControls_HeaderControl HeaderControl1;
        protected global::Maticsoft.Web.WebPage.UserControls.DiaoCha DiaoCha1;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.Literal Literal2;
    }
}
