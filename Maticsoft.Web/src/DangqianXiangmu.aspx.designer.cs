public partial class WebPage_Project_DangqianXiangmu
{
    protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected UserControls_FooterControl FooterControl1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected System.Web.UI.WebControls.Literal Literal1;
    protected System.Web.UI.WebControls.Literal Literal2;
    protected Maticsoft.Web.WebPage.UserControls.Project Project1;
    protected tuan.Web.UserControls.uc_TeamTitle uc_TeamTitle1;
}
