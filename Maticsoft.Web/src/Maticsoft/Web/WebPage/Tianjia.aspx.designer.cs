namespace Maticsoft.Web.WebPage
{
    public partial class DiaoCha_Wenti_Xuanxiang_Tianjia
    {
        protected global::Maticsoft.Web.WebPage.UserControls.DiaoCha DiaoCha1;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.Literal Literal2;
    }
}
