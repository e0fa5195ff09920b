public partial class WebPage_Youhui_Weixiaofei
{
    protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected global::UserControls_FooterControl FooterControl1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::UserControls_HeaderControl HeaderControl1;
    protected global::System.Web.UI.WebControls.Literal Literal1;
    protected global::System.Web.UI.WebControls.Literal Literal2;
    protected global::System.Web.UI.WebControls.TextBox txtcouponid;
    protected global::System.Web.UI.WebControls.TextBox txtteamid;
    protected global::tuan.Web.WebPage.UserControls.Youhui Youhui1;
}
