<%@ Page Language="C#" Inherits="WebPage_Dingdan_WeifuDingdan" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="ordermenu" Src="~/WebPage/UserControls/ordermenu.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:ordermenu ID="ordermenu1" runat="server" Menu="3" />
<!-- #include file="Dingdan_filter.inc" -->
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
