<%@ Page Language="C#" Inherits="Maticsoft.Web.help.link" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="links">
  <h2>友情链接</h2>
  <ul class="logo-links"><asp:Literal ID="ltImg" runat="server" /></ul>
  <ul class="text-links"><asp:Literal ID="ltTitle" runat="server" /></ul>
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
