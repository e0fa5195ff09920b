<%@ Page Language="C#" Inherits="Maticsoft.Web.team.index" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="blocksubscribe" Src="~/UserControls/blocksubscribe.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="deals">
  <h2><%= strTitle %></h2>
  <ul class="filter"><%= strNav %></ul>
  <ul class="deals-list"><asp:Literal ID="ltTeam" runat="server" /></ul>
  <webdiyer:AspNetPager ID="pager" runat="server" PageSize="8" OnPageChanged="pager_PageChanged" />
</div>
<uc:blocksubscribe ID="blocksubscribe1" runat="server" />
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
