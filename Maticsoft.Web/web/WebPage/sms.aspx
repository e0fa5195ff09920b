<%@ Page Language="C#" Inherits="tuan.Web.WebPage.tuan_sms" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="Tongji_tuan" Src="~/WebPage/UserControls/Tongji_tuan.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:Tongji_tuan ID="Tongji1" runat="server" />
<h2>短信账户</h2>
<p>短信用户 <%= assmsuser %> 剩余条数 <%= assmspoint %></p>
<%= html %>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
