namespace Maticsoft.Web.WebPage.ajaxPage
{
    public partial class Ajax_user
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl user_address;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl user_constcount;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl user_cost;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl user_email;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden user_Id;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl user_ip;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl user_mobile;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl user_money;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl user_realname;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl user_score;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl user_username;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl user_zipcode;
    }
}
