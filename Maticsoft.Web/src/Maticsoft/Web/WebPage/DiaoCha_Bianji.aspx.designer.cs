namespace Maticsoft.Web.WebPage
{
    public partial class DiaoCha_Bianji
    {
        protected global::Maticsoft.Web.WebPage.UserControls.DiaoCha DiaoCha1;
        protected global::UserControls_FooterControl FooterControl1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::UserControls_HeaderControl HeaderControl1;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::System.Web.UI.WebControls.Literal Literal3;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::System.Web.UI.WebControls.Literal Literal5;
    }
}
