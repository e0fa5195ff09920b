using System;

/// <summary>
/// 编辑调查问题：问题列表以 DiaoCha_Wenti_Bianji.aspx?edit=问题ID 链到这里，
/// 转到问题编辑页 DiaoCha_Bianji.aspx?bianji=问题ID
/// </summary>
public partial class WebPage_DiaoCha_Wenti_Bianji : tuanWeb.SystemBBasePage
{
    protected override void OnLoad(EventArgs e)
    {
        // Base page loading runs first, so the redirect happens only after it.
        base.OnLoad(e);
        Response.Redirect("DiaoCha_Bianji.aspx?bianji=" + Utils.Helper.GetInt(Request.QueryString["edit"], 0));
    }
}
