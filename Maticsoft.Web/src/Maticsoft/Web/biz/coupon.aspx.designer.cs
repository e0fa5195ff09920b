namespace Maticsoft.Web.biz
{
    public partial class coupon
    {
        protected global::Maticsoft.Web.UserControls.bizhead bizhead1;
        protected global::UserControls_CFooterControl CFooterControl1;
        protected global::System.Web.UI.WebControls.DropDownList ddlstate;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Literal ltCouponn;
        protected global::Wuqi.Webdiyer.AspNetPager pager;
        protected global::System.Web.UI.WebControls.TextBox txtcoupon;
        protected global::System.Web.UI.WebControls.TextBox txttitle;
    }
}
