public partial class WebPage_SheZhi_Shengji
{
    protected global::UserControls_HeaderControl HeaderControl1;
}
