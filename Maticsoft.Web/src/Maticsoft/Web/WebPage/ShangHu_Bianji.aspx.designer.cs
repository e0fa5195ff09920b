namespace Maticsoft.Web.WebPage
{
    public partial class ShangHu_Bianji
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputText address;
        protected global::System.Web.UI.HtmlControls.HtmlInputText area;
        protected global::System.Web.UI.HtmlControls.HtmlInputText bankname;
        protected global::System.Web.UI.HtmlControls.HtmlInputText bankno;
        protected global::System.Web.UI.HtmlControls.HtmlInputText bankuser;
        protected global::System.Web.UI.HtmlControls.HtmlInputText contact;
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
        protected global::System.Web.UI.WebControls.FileUpload FileUpload2;
        protected global::System.Web.UI.WebControls.FileUpload FileUpload3;
        protected global::UserControls_FooterControl FooterControl1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl H3_1;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdHead;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdPwd;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdUID;
        protected global::UserControls_HeaderControl HeaderControl1;
        protected global::System.Web.UI.WebControls.HiddenField hfimg1;
        protected global::System.Web.UI.WebControls.HiddenField hfimg2;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText homepage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ImageSet;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblImg1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblImg2;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea location;
        protected global::System.Web.UI.HtmlControls.HtmlInputText mobile;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea other;
        protected global::System.Web.UI.HtmlControls.HtmlInputText phone;
        protected global::System.Web.UI.HtmlControls.HtmlInputText pwd;
        protected global::Maticsoft.Web.WebPage.UserControls.ShangHu ShangHu1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText shangwuMingcheng;
        protected global::System.Web.UI.HtmlControls.HtmlInputText shangwuxiu;
        protected global::System.Web.UI.HtmlControls.HtmlInputSubmit submit;
        protected global::System.Web.UI.HtmlControls.HtmlInputText username;
    }
}
