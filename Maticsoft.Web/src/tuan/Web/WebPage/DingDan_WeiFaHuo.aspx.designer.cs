namespace tuan.Web.WebPage
{
    public partial class DingDan_WeiFaHuo
    {
        protected global::System.Web.UI.WebControls.Repeater datacontainer;
        protected global::tuan.Web.WebPage.UserControls.dingdansearch dingdansearch1;
        protected global::UserControls_FooterControl FooterControl1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::UserControls_HeaderControl HeaderControl1;
        protected global::tuan.Web.WebPage.UserControls.ordermenu ordermenu1;
    }
}
