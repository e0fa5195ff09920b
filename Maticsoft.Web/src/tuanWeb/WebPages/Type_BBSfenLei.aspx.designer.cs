namespace tuanWeb.WebPages
{
    public partial class WebPage_Type_BBSfenLei
    {
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;

        protected global::UserControls_FooterControl FooterControl1;

        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::UserControls_HeaderControl HeaderControl1;

        protected System.Web.UI.WebControls.Literal Literal1;

        protected System.Web.UI.WebControls.Literal Literal2;

        protected Maticsoft.Web.WebPage.UserControls.Type Type1;
    }
}
