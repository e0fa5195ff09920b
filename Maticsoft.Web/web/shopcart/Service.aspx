<%@ Page Language="C#" Inherits="Maticsoft.Web.shopcart.Service" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<h2>选择支付方式</h2>
<asp:HiddenField ID="hiorderid" runat="server" />
<p>订单号 <%= ordermodel.Id %>，收货人 <%= Server.HtmlEncode(ordermodel.Realname ?? "") %> <%= Server.HtmlEncode(ordermodel.Address ?? "") %></p>
<p>运费 <%= ASSystem.Currency %><%= GetMoney(fare) %>，应付总额 <%= ASSystem.Currency %><span id="totalprice"><%= GetMoney(totalprice) %></span></p>
<p>您的账户余额：<%= ASSystem.Currency %><%= AsUser == null ? "0" : GetMoney(AsUser.Money) %><% if (AsUser != null && AsUser.Money >= totalprice) { %>，余额足够支付本单<% } %></p>
<!-- #include virtual="/order/paytype.inc" -->
<p style="display:none"><textarea id="txtremark" runat="server"></textarea></p>
<p><input type="submit" name="btnadd" value="确认订单，付款" /></p>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
