public partial class WebPage_Index_ShujuBeifen
{
    protected global::UserControls_FooterControl FooterControl1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::UserControls_HeaderControl HeaderControl1;
    protected global::Maticsoft.Web.WebPage.UserControls.Index Index1;
}
