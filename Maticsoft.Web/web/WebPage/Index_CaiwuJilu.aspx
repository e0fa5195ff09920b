<%@ Page Language="C#" Inherits="WebPage_Index_CaiwuJilu" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="Index" Src="~/WebPage/UserControls/Index.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:Index ID="Index1" runat="server" />
<h2>财务记录</h2>
<ul class="filter"><li <%= GetStyle(type, "store") %>><a href="Index_CaiwuJilu.aspx?s=store">线下充值</a></li><li <%= GetStyle(type, "charge") %>><a href="Index_CaiwuJilu.aspx?s=charge">在线充值</a></li><li <%= GetStyle(type, "cash") %>><a href="Index_CaiwuJilu.aspx?s=cash">现金支付</a></li><li <%= GetStyle(type, "refund") %>><a href="Index_CaiwuJilu.aspx?s=refund">退款</a></li></ul>
<table id="orders-list" class="coupons-table">
<asp:Literal ID="Literal1" runat="server" />
<asp:Literal ID="Literal2" runat="server" />
</table>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="30" OnPageChanged="AspNetPager1_PageChanged" />
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
