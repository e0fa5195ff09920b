<%@ Page Language="C#" Inherits="tuanWeb.WebPage_DiaoCha_Wenti" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="DiaoCha" Src="~/WebPage/UserControls/DiaoCha.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:DiaoCha ID="DiaoCha1" runat="server" />
<h2>调查问题 <a href="AddDiaochaWenti.aspx">添加问题</a></h2>
<table><asp:Literal ID="Literal1" runat="server" /><asp:Literal ID="Literal2" runat="server" /></table>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanging="AspNetPager1_PageChanging" />
</form>
</body>
</html>
