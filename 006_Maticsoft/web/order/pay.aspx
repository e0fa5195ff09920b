<%@ Page Language="C#" Inherits="Maticsoft.Web.order.pay" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<h2>订单付款</h2>
<p><%= Pid %></p>
<p>订单总额 <%= ASSystem.Currency %><%= GetMoney(ordermodel.Origin) %>，还需支付 <%= ASSystem.Currency %><span id="pay-money"><%= money %></span></p>
<% if (service == "credit") { %><p><input type="submit" name="pay" value="使用账户余额支付" /></p><% } %>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
<% if (service == "alipay") { %>
<form action="/order/alipay/pay.aspx" method="post"><input type="hidden" name="out_trade_no" value="<%= ordermodel.Pay_id %>" />
<input type="hidden" name="subject" value="<%= Server.HtmlEncode(Pid ?? "") %>" /><input type="hidden" name="body" value="<%= Server.HtmlEncode(pcat ?? "") %>" />
<input type="hidden" name="total_fee" value="<%= Amt %>" /><input type="submit" value="去支付宝付款" /></form>
<% } else if (service == "tenpay") { %>
<form action="/order/tenpay/callbackUrl.aspx" method="post"><input type="hidden" name="out_trade_no" value="<%= ordermodel.Pay_id %>" />
<input type="hidden" name="total_fee" value="<%= Amt %>" /><input type="submit" value="去财付通付款" /></form>
<% } %>
</body>
</html>
