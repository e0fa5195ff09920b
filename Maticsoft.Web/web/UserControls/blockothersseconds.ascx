<%@ Control Language="C#" Inherits="Maticsoft.Web.UserControls.blockothersseconds" %>
<% if (otherteams.Count > 0) { %>
<div class="sbox"><h3>其他秒杀</h3>
<% foreach (Maticsoft.Model.Team t in otherteams) { %><p><a href="/team.aspx?id=<%= t.Id %>"><%= t.Title %></a> <%= ASSystem.Currency %><%= t.Team_price %></p><% } %>
</div>
<% } %>
