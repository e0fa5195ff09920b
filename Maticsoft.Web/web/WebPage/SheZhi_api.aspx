<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.SheZhi_api" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="SheZhi" Src="~/WebPage/UserControls/SheZhi.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:SheZhi ID="SheZhi1" runat="server" />
<h2>API模板</h2>
<p>模板名(调用 /API.aspx?key=模板名) <asp:TextBox ID="txtapi" runat="server" /></p>
<p>模板内容<br /><asp:TextBox ID="txtcontent" runat="server" TextMode="MultiLine" Rows="16" Columns="80" /></p>
<p><input type="submit" name="commit" value="提交" /></p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
