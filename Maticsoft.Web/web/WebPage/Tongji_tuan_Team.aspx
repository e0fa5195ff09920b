<%@ Page Language="C#" Inherits="tuan.Web.WebPage.Tongji_tuan_Team" %>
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
<p>项目ID <input type="text" id="teamid" runat="server" /> 支付时间 从 <input type="text" id="beginTime" runat="server" onfocus="WdatePicker()" /> 到 <input type="text" id="endTime" runat="server" onfocus="WdatePicker()" /></p>
<p>分组 <asp:CheckBox ID="checkCity" runat="server" Text="城市" /> <asp:CheckBox ID="checkService" runat="server" Text="支付方式" />
  支付时间 <asp:DropDownList ID="drPayTime" runat="server"><asp:ListItem Value="">不分组</asp:ListItem><asp:ListItem Value="year">年</asp:ListItem><asp:ListItem Value="month">月</asp:ListItem><asp:ListItem Value="day">日</asp:ListItem></asp:DropDownList>
  状态 <asp:DropDownList ID="drState" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="1">已支付</asp:ListItem><asp:ListItem Value="0">未支付</asp:ListItem></asp:DropDownList>
  支付方式 <asp:DropDownList ID="drSeviceWhere" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="0">未选择</asp:ListItem><asp:ListItem Value="alipay">支付宝</asp:ListItem><asp:ListItem Value="yeepay">易宝</asp:ListItem><asp:ListItem Value="tenpay">财付通</asp:ListItem><asp:ListItem Value="chinabank">网银在线</asp:ListItem><asp:ListItem Value="chinamobilepay">移动支付</asp:ListItem><asp:ListItem Value="credit">余额付款</asp:ListItem><asp:ListItem Value="cash">线下支付</asp:ListItem></asp:DropDownList></p>
<p><asp:Label ID="msg" runat="server" /></p>
<!-- #include file="Tongji_tuan_grid.inc" -->
