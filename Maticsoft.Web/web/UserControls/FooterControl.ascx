<%@ Control Language="C#" Inherits="UserControls_FooterControl" %>
<div id="ftw">
  <p><% foreach (Maticsoft.Model.Friendlink link in textlinks) { %><a href="<%= link.url %>" target="_blank"><%= link.Title %></a> <% } %></p>
  <p><% foreach (Maticsoft.Model.Friendlink link in piclinks) { %><a href="<%= link.url %>" target="_blank"><%= link.Title %></a> <% } %></p>
  <p>&copy; <%= DateTime.Now.Year %> <%= sitename %>(<%= abbreviation %>) <%= icp %></p>
  <%= statcode %>
</div>
