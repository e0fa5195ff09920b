<%@ Page Language="C#" Inherits="Maticsoft.Web.account.referpending" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<form id="form1" runat="server">
<h2>未购买的好友</h2>
<% string pay = "N"; %>
<!-- #include file="referlist.inc" -->
<webdiyer:AspNetPager ID="pager" runat="server" PageSize="20" OnPageChanged="pager_PageChanged" />
</form>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</body>
</html>
