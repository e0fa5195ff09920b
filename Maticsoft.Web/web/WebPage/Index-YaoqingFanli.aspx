<%@ Page Language="C#" Inherits="WebPage_Index_YaoqingFanli" %>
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
<h2>邀请返利</h2>
<ul class="filter"><li <%= GetStyle(type, "Y") %>><a href="Index-YaoqingFanli.aspx?s=Y">待返利</a></li><li <%= GetStyle(type, "P") %>><a href="Index-YaoqingFanli.aspx?s=P">已返利</a></li><li <%= GetStyle(type, "C") %>><a href="Index-YaoqingFanli.aspx?s=C">已取消</a></li></ul>
<div class="search">邀请人Email <input type="text" name="memail" size="16" /> <input type="submit" value="筛选" /></div>
<table id="orders-list" class="coupons-table">
<asp:Literal ID="Literal1" runat="server" />
<asp:Literal ID="Literal2" runat="server" />
</table>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="30" OnPageChanged="AspNetPager1_PageChanged" />
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
