<%@ Page Language="C#" Inherits="Maticsoft.Web.help.api" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="helpmenu" Src="~/UserControls/helpmenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockbusiness" Src="~/UserControls/blockbusiness.ascx" %>
<%@ Register TagPrefix="uc" TagName="blocksubscribe" Src="~/UserControls/blocksubscribe.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="help">
  <h2>开发API</h2>
  <div class="content"><%= strValue %></div>
</div>
<uc:helpmenu ID="helpmenu1" runat="server" />
<uc:blockbusiness ID="blockbusiness1" runat="server" />
<uc:blocksubscribe ID="blocksubscribe1" runat="server" />
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
