<%@ Page Language="C#" Inherits="Maticsoft.Web.Template.mail_subscribe_team" %>
<div>
  <p><a href="<%= WWWprefix %>index.aspx"><%= ASSystem.sitename %></a> <%= city["Name"] %> <%= today %> 今日团购</p>
  <h2><a href="<%= WWWprefix %>team.aspx?id=<%= team["Id"] %>"><%= team["Title"] %></a></h2>
  <p>原价 <%= ASSystem.Currency %><%= team["Market_price"] %>，现价 <%= ASSystem.Currency %><%= team["Team_price"] %></p>
  <% if (team["Image"] != null && team["Image"] != "") { %><p><img src="<%= WWWprefix.TrimEnd('/') %><%= team["Image"] %>" alt="" /></p><% } %>
  <div><%= team["Summary"] %></div>
  <div><%= team["Detail"] %></div>
  <% if (partner["Title"] != null) { %><p><%= partner["Title"] %> <%= partner["Address"] %> <%= partner["Phone"] %></p><% } %>
  <p>此邮件发给 <%= mail["Email"] %>，不想再收到？<a href="<%= WWWprefix %>unsubscribe.aspx?code=<%= mail["Secret"] %>">退订</a></p>
</div>
