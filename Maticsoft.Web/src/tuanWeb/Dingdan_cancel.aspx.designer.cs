namespace tuanWeb
{
    public partial class Dingdan_cancel
    {
        protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
        protected global::UserControls_HeaderControl HeaderControl1;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::System.Web.UI.WebControls.TextBox txtcontent;
        protected global::System.Web.UI.WebControls.DropDownList ddlstate;
        protected global::System.Web.UI.WebControls.TextBox firstTime;
        protected global::System.Web.UI.WebControls.TextBox endTime;
    }
}
