<%@ Page Language="C#" Inherits="Maticsoft.Web.order.alipay.returnurl" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<asp:HiddenField ID="hidorderid" runat="server" />
<p>付款成功，请到支付宝确认收货：<a href="<%= url %>"><%= url %></a></p>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
