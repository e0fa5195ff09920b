namespace Maticsoft.Web.WebPage
{
    public partial class SheZhi_Guangao
    {
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.DropDownList ddldisplay;
        protected global::System.Web.UI.WebControls.DropDownList ddllocation;
        protected global::UserControls_FooterControl FooterControl1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::UserControls_HeaderControl HeaderControl1;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea locationname;
        protected global::Maticsoft.Web.WebPage.UserControls.SheZhi SheZhi1;
        protected global::System.Web.UI.WebControls.TextBox txtend;
        protected global::System.Web.UI.WebControls.TextBox txtheight;
        protected global::System.Web.UI.WebControls.TextBox txthtml;
        protected global::System.Web.UI.WebControls.TextBox txtstart;
        protected global::System.Web.UI.WebControls.TextBox txttitle;
    }
}
