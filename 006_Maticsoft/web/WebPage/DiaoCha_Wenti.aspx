<%@ Page Language="C#" Inherits="tuanWeb.WebPage_DiaoCha_Wenti" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<p><a href="DiaoCha.aspx">调查</a> <a href="DiaoCha_Wenti.aspx">问题</a> <a href="Diaocha_Fankui.aspx">反馈</a></p>
<h2>调查问题 <a href="AddDiaochaWenti.aspx">添加问题</a></h2>
<table><asp:Literal ID="Literal1" runat="server" /><asp:Literal ID="Literal2" runat="server" /></table>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanging="AspNetPager1_PageChanging" />
</form>
</body>
</html>
