using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using tuan;
using tuanWeb;
/// <summary>
/// Sends one text message to every number in a comma-separated list.
/// </summary>
public class WebPage_YingXiao_DuanxinQunfa : MarketBBasePage
{
    protected UserControls_FooterControl FooterControl1;
    protected HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected tuan.Web.WebPage.UserControls.YingXiao YingXiao1;

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "yingxiao";

        if (Request.HttpMethod == "POST")
        {
            // Nothing is sent unless both fields are posted. An empty content string still goes
            // through.
            if (Request.Form["phones"] != null && Request.Form["content"] != null)
            {
                bool result = setPhone(Request.Form["phones"].ToString(), Request.Form["content"].ToString());
                if (result)
                {
                    SetSuccess("发送成功");
                }
                else
                {
                    SetError("发送失败");
                }
            }
        }
    }

    private bool setPhone(string telNumber, string telContent)
    {
        List<string> telNumberList = new List<string>();
        // Entries are neither trimmed nor filtered. "a, b," yields "a", " b" and an empty string.
        string[] telNumbers = telNumber.Split(',');
        for (int i = 0; i < telNumbers.Length; i++)
        {
            telNumberList.Add(telNumbers[i]);
        }
        // The returned flag alone decides which message is shown.
        return SendSMS(telNumberList, telContent);
    }
}
