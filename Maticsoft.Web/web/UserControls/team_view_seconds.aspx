<%@ Page Language="C#" Inherits="Maticsoft.Web.UserControls.team_view_seconds1" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockask" Src="~/UserControls/blockask.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockbulletin" Src="~/UserControls/blockbulletin.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockbusiness" Src="~/UserControls/blockbusiness.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockflv" Src="~/UserControls/blockflv.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockinvite" Src="~/UserControls/blockinvite.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockothersseconds" Src="~/UserControls/blockothersseconds.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockshare" Src="~/UserControls/blockshare.ascx" %>
<%@ Register TagPrefix="uc" TagName="blocksubscribe" Src="~/UserControls/blocksubscribe.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockvote" Src="~/UserControls/blockvote.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body class="team_view_seconds">
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<!-- #include file="team_view.inc" -->
<uc:blockflv ID="blockflv1" runat="server" />
<uc:blockshare ID="blockshare1" runat="server" />
<div id="sidebar">
  <uc:blockask ID="blockask1" runat="server" />
  <uc:blockbulletin ID="blockbulletin1" runat="server" />
  <uc:blockothersseconds ID="blockothersseconds1" runat="server" />
  <uc:blockvote ID="blockvote1" runat="server" />
  <uc:blockinvite ID="blockinvite1" runat="server" />
  <uc:blockbusiness ID="blockbusiness1" runat="server" />
  <uc:blocksubscribe ID="blocksubscribe1" runat="server" />
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
