public partial class WebPage_Index_YaoqingFanli
{
    protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected global::UserControls_HeaderControl HeaderControl1;
    protected global::System.Web.UI.WebControls.Literal Literal1;
    protected global::System.Web.UI.WebControls.Literal Literal2;
}
