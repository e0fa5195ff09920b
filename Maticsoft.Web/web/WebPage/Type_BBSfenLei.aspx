<%@ Page Language="C#" Inherits="tuanWeb.WebPages.WebPage_Type_BBSfenLei" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="Type" Src="~/WebPage/UserControls/Type.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:Type ID="Type1" runat="server" />
<h2>讨论区分类 <a class="ajaxlink" href="/ajax/manage.aspx?action=categoryedit&amp;zone=public">新建</a></h2>
<!-- #include file="Type_list.inc" -->
