<%@ Page Language="C#" Inherits="Maticsoft.Web.order.check" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockcard" Src="~/UserControls/blockcard.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="content">
<% if (ordermodel != null) { %>
<h2>确认订单</h2>
<table class="order-table">
  <tr><th>项目</th><th>数量</th><th>单价</th><th>快递费</th><th>代金券</th><th>应付总额</th></tr>
  <tr><td><a href="/team.aspx?id=<%= teammodel.Id %>"><%= teammodel.Title %></a></td><td><%= ordermodel.Quantity %></td>
    <td><%= ASSystem.Currency %><%= GetMoney(ordermodel.Price) %></td><td><%= GetMoney(ordermodel.Fare) %></td>
    <td><%= GetMoney(ordermodel.Card) %></td><td id="order-origin"><%= ASSystem.Currency %><%= GetMoney(ordermodel.Origin) %></td></tr>
</table>
<% if (ordermodel.Express == "Y") { %><p>收货人：<%= Server.HtmlEncode(ordermodel.Realname ?? "") %> <%= Server.HtmlEncode(ordermodel.Mobile ?? "") %> <%= Server.HtmlEncode(ordermodel.Address ?? "") %> <%= Server.HtmlEncode(ordermodel.Zipcode ?? "") %></p><% } %>
<uc:blockcard ID="blockcard1" runat="server" />
<h3>支付方式</h3>
<p>您的账户余额：<%= ASSystem.Currency %><%= GetMoney(AsUser.Money) %><% if (AsUser.Money >= ordermodel.Origin) { %>，余额足够支付本单<% } %></p>
<!-- #include file="paytype.inc" -->
<p><input type="submit" id="btnPay" runat="server" value="确认订单，付款" onserverclick="btnPay_ServerClick" /></p>
<% } else { %>
<h2>未付款的订单</h2>
<table class="order-table">
  <tr><th>订单号</th><th>项目</th><th>数量</th><th>总额</th><th>下单时间</th><th>操作</th></tr>
  <% foreach (Maticsoft.Model.Order o in orderlist) { %>
  <tr><td><%= o.Id %></td><td><%= o.Team_id > 0 ? GetTeam(o.Team_id) : "购物车订单" %></td><td><%= o.Quantity %></td>
    <td><%= ASSystem.Currency %><%= GetMoney(o.Origin) %></td><td><%= o.Create_time %></td>
    <td><a href="<%= o.Team_id > 0 ? "check.aspx?id=" + o.Id : "/shopcart/confirmation.aspx?orderid=" + o.Id %>">付款</a></td></tr>
  <% } %>
</table>
<%= strpage %>
<% } %>
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
