<%@ Page Language="C#" Inherits="Maticsoft.Web.partner.index" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="blocksubscribe" Src="~/UserControls/blocksubscribe.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="partners">
  <h2><%= strWebName %>品牌商户</h2>
  <ul class="filter"><%= strNav %></ul>
  <ul class="partner-list"><asp:Literal ID="ltpartne" runat="server" /></ul>
  <%= strpage %>
  <webdiyer:AspNetPager ID="pager" runat="server" PageSize="10" OnPageChanged="pager_PageChanged" />
</div>
<uc:blocksubscribe ID="blocksubscribe1" runat="server" />
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
