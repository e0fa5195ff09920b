namespace Maticsoft.Web.account
{
    public partial class settings
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputText address;
        protected global::System.Web.UI.HtmlControls.HtmlImage avatar;
        protected global::Maticsoft.Web.UserControls.blockcredit blockcredit1;
        protected global::Maticsoft.Web.UserControls.blockcredittip blockcredittip1;
        protected global::UserControls_CFooterControl CFooterControl1;
        protected global::UserControls_CHeaderControl CHeaderControl1;
        protected global::System.Web.UI.HtmlControls.HtmlSelect city;
        protected global::System.Web.UI.HtmlControls.HtmlInputText emails;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlSelect gender;
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.HiddenField hfManger;
        protected global::System.Web.UI.WebControls.HiddenField hID;
        protected global::System.Web.UI.WebControls.HiddenField hPwd;
        protected global::System.Web.UI.HtmlControls.HtmlInputText mobile;
        protected global::tuan.Web.UserControls.MyWebside MyWebside1;
        protected global::System.Web.UI.HtmlControls.HtmlInputPassword password;
        protected global::System.Web.UI.HtmlControls.HtmlInputPassword passwordconfirm;
        protected global::System.Web.UI.HtmlControls.HtmlInputText qq;
        protected global::System.Web.UI.HtmlControls.HtmlInputText realname;
        protected global::System.Web.UI.HtmlControls.HtmlInputSubmit submit;
        protected global::System.Web.UI.HtmlControls.HtmlInputFile upload_image;
        protected global::System.Web.UI.HtmlControls.HtmlInputText username;
        protected global::System.Web.UI.HtmlControls.HtmlInputText zipcode;
    }
}
