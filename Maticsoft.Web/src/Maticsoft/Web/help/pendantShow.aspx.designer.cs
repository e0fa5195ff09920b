namespace Maticsoft.Web.help
{
    public partial class pendantShow
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Literal litcity;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::System.Web.UI.WebControls.Panel p1;
        protected global::System.Web.UI.WebControls.Panel p2;
        protected global::System.Web.UI.WebControls.Panel p3;
    }
}
