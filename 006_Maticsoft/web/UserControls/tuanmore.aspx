<%@ Page Language="C#" Inherits="Maticsoft.Web.UserControls.tuanmore" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockask" Src="~/UserControls/blockask.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockbulletin" Src="~/UserControls/blockbulletin.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockbusiness" Src="~/UserControls/blockbusiness.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockcomment" Src="~/UserControls/blockcomment.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockflv" Src="~/UserControls/blockflv.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockinvite" Src="~/UserControls/blockinvite.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockshare" Src="~/UserControls/blockshare.ascx" %>
<%@ Register TagPrefix="uc" TagName="blocksubscribe" Src="~/UserControls/blocksubscribe.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockvote" Src="~/UserControls/blockvote.ascx" %>
<%@ Register TagPrefix="uc" TagName="uc_Location" Src="~/UserControls/uc_Location.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body class="tuanmore">
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<uc:uc_Location ID="uc_Location1" runat="server" Location="1" />
<div id="deal-<%= team["Id"] %>" class="deal <%= teamstatestring %>">
  <h2><%= strtitle %>：<a href="/team.aspx?id=<%= team["Id"] %>"><%= team["Title"] %></a></h2>
  <p>团购价 <b><%= ASSystem.Currency %><%= GetMoney(team["Team_price"]) %></b>
     原价 <%= ASSystem.Currency %><%= GetMoney(team["Market_price"]) %></p>
  <% if (!over) { %>
  <p><a class="buy" href="/ajax/car.aspx?id=<%= team["Id"] %>">购买</a>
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
  <div class="review"><%= team["Userreview"] %> <%= team["Systemreview"] %></div>
</div>
<uc:blockflv ID="blockflv1" runat="server" />
<uc:blockshare ID="blockshare1" runat="server" />
<uc:blockcomment ID="blockcomment1" runat="server" />
<div id="sidebar">
  <% foreach (Maticsoft.Model.Team t in otherteams) { %>
  <p><%= type(t) %>：<a href="/team.aspx?id=<%= t.Id %>"><%= t.Title %></a> <%= ASSystem.Currency %><%= GetMoney(t.Team_price) %></p>
  <% } %>
  <uc:blockask ID="blockask1" runat="server" />
  <uc:blockbulletin ID="blockbulletin1" runat="server" />
  <uc:blockinvite ID="blockinvite1" runat="server" />
  <uc:blockvote ID="blockvote1" runat="server" />
  <uc:blocksubscribe ID="blocksubscribe1" runat="server" />
  <uc:blockbusiness ID="blockbusiness1" runat="server" />
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
