<%@ Page Language="C#" Inherits="tuan.Web.WebPage.logistic_citys" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="logistics" Src="~/WebPage/UserControls/logistics.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:logistics ID="logistics1" runat="server" />
<h2>配送区域</h2>
<%= html %>
<p>上级区域ID(省份为 0) <input type="text" name="pid" value="0" size="5" /> 名称 <input type="text" name="name" /> <input type="submit" value="添加区域" /></p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
