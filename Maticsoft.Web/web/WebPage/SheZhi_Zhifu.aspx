<%@ Page Language="C#" Inherits="WebPage_SheZhi_Zhifu" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="SheZhi" Src="~/WebPage/UserControls/SheZhi.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:SheZhi ID="SheZhi1" runat="server" />
<h2>支付方式</h2>
<p>支付宝商户号 <input type="text" name="alipay_mid" value="<%= Server.HtmlEncode(alipay_mid ?? "") %>" /> 密钥 <input type="text" name="alipay_sec" value="<%= Server.HtmlEncode(alipay_sec ?? "") %>" /> 账号 <input type="text" name="alipay_acc" value="<%= Server.HtmlEncode(alipay_acc ?? "") %>" /></p>
<p>支付宝防钓鱼 <input type="checkbox" name="alipay_anti_phishing" value="1" <%= _system["alipay_anti_phishing"] == "1" ? "checked" : "" %> />
  担保交易 <input type="checkbox" name="alipay_SecuredTransactions" value="1" <%= _system["alipay_SecuredTransactions"] == "1" ? "checked" : "" %> />
  手动担保交易 <input type="checkbox" name="alipay_Manual_SecuredTransactions" value="1" <%= _system["alipay_Manual_SecuredTransactions"] == "1" ? "checked" : "" %> /></p>
<p>易宝商户号 <input type="text" name="yeepay_mid" value="<%= Server.HtmlEncode(yeepay_mid ?? "") %>" /> 密钥 <input type="text" name="yeepay_sec" value="<%= Server.HtmlEncode(yeepay_sec ?? "") %>" /></p>
<p>网银在线商户号 <input type="text" name="chinabank_mid" value="<%= Server.HtmlEncode(chinabank_mid ?? "") %>" /> 密钥 <input type="text" name="chinabank_sec" value="<%= Server.HtmlEncode(chinabank_sec ?? "") %>" /></p>
<p>财付通商户号 <input type="text" name="tenpay_mid" value="<%= Server.HtmlEncode(tenpay_mid ?? "") %>" /> 密钥 <input type="text" name="tenpay_sec" value="<%= Server.HtmlEncode(tenpay_sec ?? "") %>" /></p>
<p>手机支付商户号 <input type="text" name="chinamobilepay_id" value="<%= Server.HtmlEncode(_system["chinamobilepay_id"] ?? "") %>" /> 密钥 <input type="text" name="chinamobilepay_sec" value="<%= Server.HtmlEncode(_system["chinamobilepay_sec"] ?? "") %>" /></p>
<p>手机支付商品编号 <input type="text" name="chinamobil_id" value="<%= Server.HtmlEncode(_system["chinamobil_id"] ?? "") %>" /> 商品描述 <input type="text" name="chinamobil_desc" value="<%= Server.HtmlEncode(_system["chinamobil_desc"] ?? "") %>" /></p>
<p><input type="submit" value="保存" /></p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
