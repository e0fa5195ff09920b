<%@ Page Language="C#" Inherits="tuanWeb.Dingdan_cancel" %>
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
<h2><%= title %></h2>
<p>项目ID <input type="text" name="teamid" value="<%= Server.HtmlEncode(strTeamid) %>" /></p>
<!-- #include file="Dingdan_filter.inc" -->
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
