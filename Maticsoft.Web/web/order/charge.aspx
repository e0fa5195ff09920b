<%@ Page Language="C#" Inherits="Maticsoft.Web.order.charge" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<h2>账户充值</h2>
<p><%= Server.HtmlEncode(Pid ?? "") %>，充值金额 <%= sysmodel.Currency %><span id="charge-money"><%= Server.HtmlEncode(money ?? "") %></span></p>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
<% if (paytype == "alipay" && !string.IsNullOrEmpty(sysmodel.alipaymid)) { %>
<form action="/order/alipay/pay.aspx" method="post"><input type="hidden" name="out_trade_no" value="<%= Server.HtmlEncode(orderid ?? "") %>" />
<input type="hidden" name="subject" value="<%= Server.HtmlEncode(Pid ?? "") %>" /><input type="hidden" name="body" value="<%= Server.HtmlEncode(Pid ?? "") %>" />
<input type="hidden" name="total_fee" value="<%= Server.HtmlEncode(Amt ?? "") %>" /><input type="submit" value="去支付宝付款" /></form>
<% } else if (paytype == "tenpay" && !string.IsNullOrEmpty(sysmodel.tenpaymid)) { %>
<form action="/order/tenpay/callbackUrl.aspx" method="post"><input type="hidden" name="out_trade_no" value="<%= Server.HtmlEncode(orderid ?? "") %>" />
<input type="hidden" name="total_fee" value="<%= Server.HtmlEncode(Amt ?? "") %>" /><input type="submit" value="去财付通付款" /></form>
<% } %>
</body>
</html>
