public partial class WebPage_Type_KuaidiGongsi
{
    protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected global::UserControls_FooterControl FooterControl1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::UserControls_HeaderControl HeaderControl1;
    protected global::System.Web.UI.WebControls.Literal Literal1;
    protected global::System.Web.UI.WebControls.Literal Literal2;
    protected global::tuan.Web.WebPage.UserControls.logistics logistics1;
}
