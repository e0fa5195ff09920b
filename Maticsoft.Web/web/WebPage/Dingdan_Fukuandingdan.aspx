<%@ Page Language="C#" Inherits="WebPage_Dingdan_Fukuandingdan" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="Dingdan_menuType1" Src="~/WebPage/UserControls/Dingdan_menuType1.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:Dingdan_menuType1 ID="Dingdan_menuType11" runat="server" />
<h2>付款订单</h2>
<!-- #include file="Dingdan_filter.inc" -->
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
