<%@ Page Language="C#" Inherits="Maticsoft.Web.UserControls.team_view" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockask" Src="~/UserControls/blockask.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockflv" Src="~/UserControls/blockflv.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockothers" Src="~/UserControls/blockothers.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockothersseconds" Src="~/UserControls/blockothersseconds.ascx" %>
<%@ Register TagPrefix="uc" TagName="blocksidebulletin" Src="~/UserControls/blocksidebulletin.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body class="team_view">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<!-- #include file="team_view.inc" -->
<uc:blockflv ID="blockflv1" runat="server" />
<div id="sidebar">
  <uc:blockothers ID="blockothers1" runat="server" />
  <uc:blockask ID="blockask1" runat="server" />
  <uc:blocksidebulletin ID="blocksidebulletin1" runat="server" />
  <uc:blockothersseconds ID="blockothersseconds1" runat="server" />
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</body>
</html>
