<%@ Page Language="C#" Inherits="tuan.Web.WebPage.Tongji_tuan_User" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="Tongji_tuan" Src="~/WebPage/UserControls/Tongji_tuan.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:Tongji_tuan ID="Tongji1" runat="server" />
<%= strTitle %>
<p>注册时间 从 <input type="text" id="beginTime" runat="server" onfocus="WdatePicker()" /> 到 <input type="text" id="endTime" runat="server" onfocus="WdatePicker()" /></p>
<p>分组 <asp:CheckBox ID="checkYear" runat="server" Text="年" /> <asp:CheckBox ID="checkMonth" runat="server" Text="月" /> <asp:CheckBox ID="checkDay" runat="server" Text="日" /> <asp:CheckBox ID="checkFromdomain" runat="server" Text="来源" /></p>
<!-- #include file="Tongji_tuan_grid.inc" -->
