<%@ Page Language="C#" Inherits="tuan.Web.WebPage.Tongji_tuan_Order" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="Tongji_tuan" Src="~/WebPage/UserControls/Tongji_tuan.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:Tongji_tuan ID="Tongji1" runat="server" />
<%= strTitle %>
<p><asp:DropDownList ID="drTimeType" runat="server"><asp:ListItem Value="0">支付时间</asp:ListItem><asp:ListItem Value="1">下单时间</asp:ListItem></asp:DropDownList>
  从 <input type="text" id="beginTime" runat="server" onfocus="WdatePicker()" /> 到 <input type="text" id="endTime" runat="server" onfocus="WdatePicker()" /> 用户ID <input type="text" id="userid" runat="server" /></p>
<p>分组 <asp:CheckBox ID="checkUser" runat="server" Text="用户" /> <asp:CheckBox ID="checkService" runat="server" Text="支付方式" /> <asp:CheckBox ID="checkExpress" runat="server" Text="递送方式" /> <asp:CheckBox ID="checkFromdomain" runat="server" Text="来源" />
  支付时间 <asp:DropDownList ID="drPayTime" runat="server"><asp:ListItem Value="">不分组</asp:ListItem><asp:ListItem Value="year">年</asp:ListItem><asp:ListItem Value="month">月</asp:ListItem><asp:ListItem Value="day">日</asp:ListItem></asp:DropDownList>
  下单时间 <asp:DropDownList ID="drCreateTime" runat="server"><asp:ListItem Value="">不分组</asp:ListItem><asp:ListItem Value="year">年</asp:ListItem><asp:ListItem Value="month">月</asp:ListItem><asp:ListItem Value="day">日</asp:ListItem><asp:ListItem Value="hour">时</asp:ListItem></asp:DropDownList></p>
<p>支付方式 <asp:DropDownList ID="drSeviceWhere" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="0">未选择</asp:ListItem><asp:ListItem Value="alipay">支付宝</asp:ListItem><asp:ListItem Value="yeepay">易宝</asp:ListItem><asp:ListItem Value="tenpay">财付通</asp:ListItem><asp:ListItem Value="chinabank">网银在线</asp:ListItem><asp:ListItem Value="chinamobilepay">移动支付</asp:ListItem><asp:ListItem Value="credit">余额付款</asp:ListItem><asp:ListItem Value="cash">线下支付</asp:ListItem></asp:DropDownList>
  快递 <asp:DropDownList ID="drExpress_id" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="1">快递</asp:ListItem><asp:ListItem Value="0">非快递</asp:ListItem></asp:DropDownList></p>
<p><asp:Label ID="msg" runat="server" /></p>
<!-- #include file="Tongji_tuan_grid.inc" -->
