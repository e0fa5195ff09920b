public partial class WebPage_SheZhi_Youjian
{
    protected global::UserControls_FooterControl FooterControl1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::UserControls_HeaderControl HeaderControl1;
    protected global::System.Web.UI.HtmlControls.HtmlInputText mail_form;
    protected global::System.Web.UI.HtmlControls.HtmlInputText mail_host;
    protected global::System.Web.UI.HtmlControls.HtmlInputText mail_interval;
    protected global::System.Web.UI.HtmlControls.HtmlInputText mail_pass;
    protected global::System.Web.UI.HtmlControls.HtmlInputText mail_port;
    protected global::System.Web.UI.HtmlControls.HtmlInputText mail_reply;
    protected global::System.Web.UI.HtmlControls.HtmlInputText mail_user;
    protected global::Maticsoft.Web.WebPage.UserControls.SheZhi SheZhi1;
    protected global::System.Web.UI.HtmlControls.HtmlInputText subscribe_helpemail;
    protected global::System.Web.UI.HtmlControls.HtmlInputText subscribe_helpphone;
}
