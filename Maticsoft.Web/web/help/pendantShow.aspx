<%@ Page Language="C#" Inherits="Maticsoft.Web.help.pendantShow" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body style="margin:0;background:<%= strBg %>">
<asp:Panel ID="p1" runat="server">
  <form method="post" action="pendantShow.aspx?stype=<%= Server.UrlEncode(type) %>&amp;bg=<%= Server.UrlEncode(Request.QueryString["bg"]) %>&amp;width=<%= Server.UrlEncode(strWidth) %>&amp;height=<%= Server.UrlEncode(strHeight) %>"><select name="switchcity"><asp:Literal ID="litcity" runat="server" /></select> <input type="submit" value="切换" /></form>
  <% if (team != null) { %>
  <a href="/team.aspx?id=<%= team.Id %>" target="_blank"><img src="<%= team.Image %>" alt="" width="<%= Server.HtmlEncode(strWidth) %>" height="<%= Server.HtmlEncode(strHeight1) %>" /></a>
  <p><a href="/team.aspx?id=<%= team.Id %>" target="_blank"><%= team.Title %></a></p>
  <p>团购价 <%= GetMoney(team.Team_price) %> 原价 <%= GetMoney(team.Market_price) %> 已有 <%= team.Now_number %> 人购买</p>
  <% } else { %><p>今日暂无团购</p><% } %>
</asp:Panel>
<asp:Panel ID="p2" runat="server" Visible="false">
  <form method="post" action="pendantShow.aspx?stype=<%= Server.UrlEncode(type) %>&amp;bg=<%= Server.UrlEncode(Request.QueryString["bg"]) %>&amp;width=<%= Server.UrlEncode(strWidth) %>&amp;height=<%= Server.UrlEncode(strHeight) %>"><select name="switchcity"><asp:Literal ID="Literal2" runat="server" /></select> <input type="submit" value="切换" /></form>
  <% if (team != null) { %>
  <p><a href="/team.aspx?id=<%= team.Id %>" target="_blank"><%= team.Title %></a> 团购价 <%= GetMoney(team.Team_price) %>（原价 <%= GetMoney(team.Market_price) %>）</p>
  <% } else { %><p>今日暂无团购</p><% } %>
</asp:Panel>
<form id="form1" runat="server">
<asp:Panel ID="p3" runat="server" Visible="false">
  <% if (team != null) { %>
  <div style="width:<%= Server.HtmlEncode(strWidth) %>px;height:<%= Server.HtmlEncode(strHeight1) %>px;overflow:hidden"><a href="/team.aspx?id=<%= team.Id %>" target="_blank"><img src="<%= team.Image %>" alt="" width="<%= Server.HtmlEncode(strWidth) %>" /></a></div>
  <p><a href="/team.aspx?id=<%= team.Id %>" target="_blank"><%= team.Title %></a> <%= GetMoney(team.Team_price) %></p>
  <% } %>
</asp:Panel>
</form>
</body>
</html>
