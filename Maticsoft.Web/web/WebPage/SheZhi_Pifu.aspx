<%@ Page Language="C#" Inherits="WebPage_SheZhi_Pifu" %>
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
<h2>皮肤设置</h2>
<p>皮肤 <asp:Literal ID="Literal1" runat="server" /> <input type="submit" value="保存" /></p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
