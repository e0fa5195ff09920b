<%@ Control Language="C#" Inherits="Maticsoft.Web.UserControls.blockflv" %>
<% if (team != null && !string.IsNullOrEmpty(team.Flv)) { %>
<div class="sbox"><h3>视频</h3><p><a href="<%= team.Flv %>" target="_blank"><%= team.Flv %></a></p></div>
<% } %>
