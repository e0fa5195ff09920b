namespace Maticsoft.Web.WebPage
{
    public partial class DiaoCha_Wenti_Xuanxiang_Tianjia
    {
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.Literal Literal2;
    }
}
