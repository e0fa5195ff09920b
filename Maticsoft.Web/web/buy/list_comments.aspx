<%@ Page Language="C#" Inherits="tuan.Web.buy.list_comments" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="comment_right" Src="~/UserControls/comment_right.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="comments">
  <h2>买家点评<% if (m_team != null) { %>：<a href="/team.aspx?id=<%= strTeamID %>"><%= Server.HtmlEncode(strTeamTitle) %></a><% } %></h2>
  <div class="comment-list"><asp:Literal ID="Literal1" runat="server" /></div>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="10" OnPageChanged="AspNetPager1_PageChanged" />
</div>
<uc:comment_right ID="comment_right1" runat="server" />
<uc:CFooterControl ID="CFooterControl2" runat="server" />
</form>
</body>
</html>
