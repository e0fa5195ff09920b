namespace tuan.Web.WebPage
{
    public partial class Dingdan_DangqiDingdan
    {
        protected global::UserControls_HeaderControl HeaderControl1;
        protected global::tuan.Web.WebPage.UserControls.dingdansearch dingdansearch1;
        protected global::tuan.Web.WebPage.UserControls.ordermenu ordermenu1;
        protected global::System.Web.UI.WebControls.Repeater datacontainer;
    }
}
