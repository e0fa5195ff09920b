<%@ Control Language="C#" Inherits="Maticsoft.Web.UserControls.blockbulletin" %>
<% if (!string.IsNullOrEmpty(bull["0"] + bull[city["Id"]])) { %>
<div class="sbox"><h3>公告</h3><div><%= bull["0"] %></div><div><%= bull[city["Id"]] %></div></div>
<% } %>
