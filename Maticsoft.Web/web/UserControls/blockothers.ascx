<%@ Control Language="C#" Inherits="Maticsoft.Web.UserControls.blockothers" %>
<% if (otherteams.Count > 0) { %>
<div class="sbox"><% if (display) { %><h3>今日其他团购</h3><% } %>
<% foreach (Maticsoft.Model.Team t in otherteams) { %><p><%= i++ %>. <a href="/team.aspx?id=<%= t.Id %>"><%= t.Title %></a> <%= Currency %><%= t.Team_price %></p><% } %>
</div>
<% } %>
