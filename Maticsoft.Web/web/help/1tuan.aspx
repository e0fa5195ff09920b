<%@ Page Language="C#" Inherits="Maticsoft.Web.help.tuan" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockbusiness" Src="~/UserControls/blockbusiness.ascx" %>
<%@ Register TagPrefix="uc" TagName="blocksubscribe" Src="~/UserControls/blocksubscribe.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockvote" Src="~/UserControls/blockvote.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="help">
  <ul class="filter"><%= strNav %></ul>
  <h2>什么是<%= strWebName %></h2>
  <div class="content"><%= strValue %></div>
</div>
<uc:blockbusiness ID="blockbusiness1" runat="server" />
<uc:blocksubscribe ID="blocksubscribe1" runat="server" />
<uc:blockvote ID="blockvote1" runat="server" />
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
