<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.Diaocha_Fankui_Xiangqing" %>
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
<asp:Literal ID="Literal3" runat="server" />
<table><asp:Literal ID="Literal1" runat="server" /><asp:Literal ID="Literal2" runat="server" /></table>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
