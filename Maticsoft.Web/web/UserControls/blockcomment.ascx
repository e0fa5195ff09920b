<%@ Control Language="C#" Inherits="tuan.Web.UserControls.blockcomment" %>
<% if (pagers != null && pagers.MyData.Rows.Count > 0) { %>
<div class="sbox"><h3>买家点评</h3>
<% foreach (System.Data.DataRow row in pagers.MyData.Rows) { %>
<p><b><%= row["username"] %></b> 评 <a href="/team.aspx?id=<%= row["Id"] %>"><%= row["Title"] %></a>：<%= Server.HtmlEncode(row["comment"].ToString()) %> <%= row["create_time"] %></p>
<% } %>
</div>
<% } %>
