<%@ Page Language="C#" Inherits="WebPage_DiaoCha" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="DiaoCha" Src="~/WebPage/UserControls/DiaoCha.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:DiaoCha ID="DiaoCha1" runat="server" />
<h2>调查概况</h2>
<asp:Literal ID="Literal1" runat="server" />
<asp:Literal ID="Literal2" runat="server" />
</form>
</body>
</html>
