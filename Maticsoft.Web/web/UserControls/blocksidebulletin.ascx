<%@ Control Language="C#" Inherits="Maticsoft.Web.UserControls.blocksidebulletin" %>
<% if (!string.IsNullOrEmpty(citynotice[city["Id"]])) { %>
<div class="sbox"><h3><%= city["Name"] %>公告</h3><div><%= citynotice[city["Id"]] %></div></div>
<% } %>
