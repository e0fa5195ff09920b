<%@ Page Language="C#" Inherits="Maticsoft.Web.UserControls.team_view_goods1" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockask" Src="~/UserControls/blockask.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockflv" Src="~/UserControls/blockflv.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockothersseconds" Src="~/UserControls/blockothersseconds.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body class="team_view">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="deal-<%= team["Id"] %>" class="deal <%= teamstatestring %>">
  <h2><%= strtitle %>：<%= team["Title"] %></h2>
  <p>团购价 <b><%= ASSystem.Currency %><%= GetMoney(team["Team_price"]) %></b>
     原价 <%= ASSystem.Currency %><%= GetMoney(team["Market_price"]) %></p>
  <% if (!over) { %>
  <p><a class="buy" href="<%= buyUrl %>">购买</a>
     <% if (order["Id"] != null) { %><a href="/order/pay.aspx?orderid=<%= order["Id"] %>">您有未付款的订单</a><% } %></p>
  <p>剩余时间 <span class="deal-timeleft" curtime="<%= curtimefix %>" diff="<%= difftimefix %>"></span>，截止 <%= team["End_time"] %></p>
  <% } else { %>
  <p>本团购已于 <%= overtime %> 结束</p>
  <% } %>
  <p>已有 <%= team["Now_number"] %> 人购买<% if (twoline == 0) { %>，最低 <%= team["Min_number"] %> 人成团<% } %></p>
  <div class="summary"><%= team["Summary"] %></div>
  <div class="detail"><%= team["Detail"] %></div>
  <div class="notice"><%= team["Notice"] %></div>
  <div class="partner"><b><%= partner["Title"] %></b> <%= partner["Address"] %> <%= partner["Phone"] %> <a href="<%= partner["Homepage"] %>"><%= partner["Homepage"] %></a></div>
</div>
<uc:blockflv ID="blockflv1" runat="server" />
<div id="sidebar">
  <uc:blockask ID="blockask1" runat="server" />
  <uc:blockothersseconds ID="blockothersseconds1" runat="server" />
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</body>
</html>
