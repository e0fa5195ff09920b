<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.DiaoCha_Wenti_Xuanxiang" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="DiaoCha" Src="~/WebPage/UserControls/DiaoCha.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:DiaoCha ID="DiaoCha1" runat="server" />
<asp:Literal ID="Literal1" runat="server" />
<p><asp:Literal ID="Literal2" runat="server" /></p>
<table><asp:Literal ID="Literal3" runat="server" /><asp:Literal ID="Literal4" runat="server" /></table>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanging="AspNetPager1_PageChanging" />
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
