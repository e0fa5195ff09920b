namespace Maticsoft.Web.WebPage
{
    public partial class Diaocha_Fankui_Xiangqing
    {
        protected Maticsoft.Web.WebPage.UserControls.DiaoCha DiaoCha1;
        protected UserControls_FooterControl FooterControl1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_HeaderControl HeaderControl1;
        protected System.Web.UI.WebControls.Literal Literal1;
        protected System.Web.UI.WebControls.Literal Literal2;
        protected System.Web.UI.WebControls.Literal Literal3;
    }
}
