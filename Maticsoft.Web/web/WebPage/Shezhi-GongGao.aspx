<%@ Page Language="C#" Inherits="WebPage_Shezhi_GongGao" %>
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
<h2>公告</h2>
<p>全站公告<br /><textarea id="bulletin" runat="server" cols="60" rows="5"></textarea></p>
<asp:Literal ID="Literal1" runat="server" />
<h3>城市公告</h3>
<asp:Literal ID="Literal2" runat="server" />
<p><input type="submit" value="保存" /></p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
