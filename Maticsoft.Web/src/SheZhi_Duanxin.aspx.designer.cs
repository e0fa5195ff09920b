public partial class WebPage_SheZhi_Duanxin
{
    protected global::UserControls_FooterControl FooterControl1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::UserControls_HeaderControl HeaderControl1;
    protected global::Maticsoft.Web.WebPage.UserControls.SheZhi SheZhi1;
    protected global::System.Web.UI.HtmlControls.HtmlInputText sms_interval;
    protected global::System.Web.UI.HtmlControls.HtmlInputText sms_pass;
    protected global::System.Web.UI.HtmlControls.HtmlInputText sms_user;
}
