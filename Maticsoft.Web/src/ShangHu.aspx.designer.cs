public partial class WebPage_ShangHu
{
    protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected global::UserControls_HeaderControl HeaderControl1;
    protected global::System.Web.UI.WebControls.Literal Literal1;
    protected global::System.Web.UI.WebControls.Literal Literal2;
    protected global::System.Web.UI.WebControls.Literal Literal3;
    protected global::System.Web.UI.WebControls.Literal Literal4;
    protected global::System.Web.UI.WebControls.Literal Literal5;
}
