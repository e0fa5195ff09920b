<%@ Page Language="C#" Inherits="tuan.Web.WebPage.Dingdan_DangqiDingdan" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="ordermenu" Src="~/WebPage/UserControls/ordermenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="dingdansearch" Src="~/WebPage/UserControls/dingdansearch.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:ordermenu ID="ordermenu1" runat="server" />
<uc:dingdansearch ID="dingdansearch1" runat="server" />
<table id="orders-list" class="coupons-table">
<tr><th>ID</th><th>项目</th><th>用户</th><th>数量</th><th>总款</th><th>余付</th><th>支付</th><th>递送</th><th>状态</th><th>操作</th></tr>
<asp:Repeater ID="datacontainer" runat="server" OnItemDataBound="datacontainer_ItemDataBound"><ItemTemplate>
<tr><td><%# Eval("order_id") %></td>
<!-- #include file="Dingdan_teams.inc" -->
<td><%# GetOrderExpress(Container.DataItem) %></td><td><%# Eval("state") %></td><td class="op"><asp:Literal ID="link" runat="server" /></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<%= pagerhtml %>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
