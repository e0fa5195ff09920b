<%@ Page Language="C#" Inherits="Maticsoft.Web.UserControls.team_view_goods1" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockask" Src="~/UserControls/blockask.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockflv" Src="~/UserControls/blockflv.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockothersseconds" Src="~/UserControls/blockothersseconds.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body class="team_view_goods">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<!-- #include file="team_view.inc" -->
<uc:blockflv ID="blockflv1" runat="server" />
<div id="sidebar">
  <uc:blockask ID="blockask1" runat="server" />
  <uc:blockothersseconds ID="blockothersseconds1" runat="server" />
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</body>
</html>
