<%@ Page Language="C#" Inherits="WebPage_DiaoCha" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<p><a href="DiaoCha.aspx">调查</a> <a href="DiaoCha_Wenti.aspx">问题</a> <a href="Diaocha_Fankui.aspx">反馈</a></p>
<h2>调查概况</h2>
<asp:Literal ID="Literal1" runat="server" />
<asp:Literal ID="Literal2" runat="server" />
</form>
</body>
</html>
