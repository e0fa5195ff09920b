namespace Maticsoft.Web.UserControls
{
    public partial class team_view_goods1
    {
        protected global::UserControls_CHeaderControl CHeaderControl1;
        protected global::Maticsoft.Web.UserControls.blockask blockask1;
        protected global::Maticsoft.Web.UserControls.blockflv blockflv1;
        protected global::Maticsoft.Web.UserControls.blockothersseconds blockothersseconds1;
    }
}
