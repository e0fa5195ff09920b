<%@ Page Language="C#" Inherits="Maticsoft.Web.about.us" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="about">
  <ul class="filter"><%= strNav %></ul>
  <h2>关于<%= name %></h2>
  <div class="content"><%= strValue %></div>
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
