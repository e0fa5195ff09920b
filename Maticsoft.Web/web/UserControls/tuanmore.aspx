<%@ Page Language="C#" Inherits="Maticsoft.Web.UserControls.tuanmore" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockask" Src="~/UserControls/blockask.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockbulletin" Src="~/UserControls/blockbulletin.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockbusiness" Src="~/UserControls/blockbusiness.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockcomment" Src="~/UserControls/blockcomment.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockflv" Src="~/UserControls/blockflv.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockinvite" Src="~/UserControls/blockinvite.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockshare" Src="~/UserControls/blockshare.ascx" %>
<%@ Register TagPrefix="uc" TagName="blocksubscribe" Src="~/UserControls/blocksubscribe.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockvote" Src="~/UserControls/blockvote.ascx" %>
<%@ Register TagPrefix="uc" TagName="uc_Location" Src="~/UserControls/uc_Location.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body class="tuanmore">
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<!-- #include file="tuanmore.inc" -->
<div id="sidebar">
  <% foreach (Maticsoft.Model.Team t in otherteams) { %>
  <p><%= type(t) %>：<a href="/team.aspx?id=<%= t.Id %>"><%= t.Title %></a> <%= ASSystem.Currency %><%= GetMoney(t.Team_price) %></p>
  <% } %>
  <uc:blockask ID="blockask1" runat="server" />
  <uc:blockbulletin ID="blockbulletin1" runat="server" />
  <uc:blockinvite ID="blockinvite1" runat="server" />
  <uc:blockvote ID="blockvote1" runat="server" />
  <uc:blocksubscribe ID="blocksubscribe1" runat="server" />
  <uc:blockbusiness ID="blockbusiness1" runat="server" />
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
