<%@ Page Language="C#" Inherits="Maticsoft.Web.vote.index" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<h2><%= strAbbreviation %>调查问卷</h2>
<ul id="vote-list"><asp:Literal ID="ltQuesstion" runat="server" /></ul>
<p><input type="submit" id="submit" runat="server" value="提交" onserverclick="submit_ServerClick" /></p>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
