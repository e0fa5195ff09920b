<%@ Control Language="C#" Inherits="Maticsoft.Web.UserControls.blockask" %>
<% if (team != null) { %>
<div class="sbox"><h3>答疑</h3>
<p><a href="/team/ask.aspx?id=<%= team.Id %>"><%= showask ? "查看全部问题" : "我要提问" %></a></p></div>
<% } %>
