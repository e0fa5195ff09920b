public partial class WebPage_SheZhi_Pifu
{
    protected global::UserControls_FooterControl FooterControl1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::UserControls_HeaderControl HeaderControl1;
    protected global::System.Web.UI.WebControls.Literal Literal1;
    protected global::Maticsoft.Web.WebPage.UserControls.SheZhi SheZhi1;
}
