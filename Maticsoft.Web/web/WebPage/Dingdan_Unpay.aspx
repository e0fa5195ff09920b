<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.Dingdan_TodayUnpay" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="Dingdan" Src="~/WebPage/Dingdan.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:Dingdan ID="Dingdan1" runat="server" />
<h2><%= time %> <%= type %></h2>
<!-- #include file="Dingdan_report.inc" -->
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
