namespace tuan.Web.WebPage
{
    public partial class print_setting
    {
        protected global::Wuqi.Webdiyer.AspNetPager AspNetPager2;
        protected global::UserControls_FooterControl FooterControl1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::UserControls_HeaderControl HeaderControl1;
        protected global::tuan.Web.WebPage.UserControls.print logistics1;
        protected global::System.Web.UI.WebControls.Repeater repeater_datalist;
        protected global::tuan.Web.WebPage.UserControls.Tongji_tuan Tongji1;
    }
}
