<%@ Page Language="C#" Inherits="Maticsoft.Web.order.success" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<asp:HiddenField ID="hidorderid" runat="server" />
<% if (type == 1) { %>
<h2>购买成功</h2>
<p>订单号 <%= ordermodel.Id %>：<%= GetTeam(teamid, ordermodel.Id) %></p>
<p>付款 <%= ASSystem.Currency %><%= GetMoney(ordermodel.Money) %>，余额支付 <%= ASSystem.Currency %><%= GetMoney(ordermodel.Credit) %>，订单状态：<span id="order-state"><%= ordermodel.State == "pay" ? "已付款" : "未付款" %></span></p>
<p><a href="/order/index.aspx">查看我的订单</a> <a href="/coupon/index.aspx">查看我的优惠券</a></p>
<% } else if (type == 2) { %>
<h2>充值成功</h2>
<p><a href="/credit/index.aspx">查看账户余额</a></p>
<% } else { %>
<h2>正在确认付款</h2>
<p>尚未收到支付平台的付款通知，本页每20秒刷新一次。</p>
<% } %>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
