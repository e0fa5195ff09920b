<%@ Page Language="C#" Inherits="WebPage_YingXiao_ShujuXiazai" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="YingXiao" Src="~/WebPage/UserControls/YingXiao.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:YingXiao ID="YingXiao1" runat="server" />
<h2>手机号下载</h2>
<p>城市 <asp:Literal ID="Literal1" runat="server" /></p>
<p><input type="submit" value="下载" /></p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
