public partial class UserControls_HeaderControl
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl diaocha;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fuwu;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl index;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl leibie;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl order;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl program;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl shanghu;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl shezhi;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl tongji;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl user;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl yingxiao;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl youhuiquan;
}
