<%@ Control Language="C#" Inherits="Maticsoft.Web.UserControls.blockshare" %>
<% if (t != null) { %>
<div class="share">分享给朋友：<%= myteam["Title"] %> <%= Request.Url.GetLeftPart(UriPartial.Authority) %>/team.aspx?id=<%= myteam["Id"] %>
<asp:Literal ID="Literal1" runat="server" /></div>
<% } %>
