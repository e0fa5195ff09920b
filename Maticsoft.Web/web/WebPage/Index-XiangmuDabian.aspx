<%@ Page Language="C#" Inherits="WebPage_Index_XiangmuDabian" %>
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
<h2>项目答疑</h2>
<div class="search">项目ID <asp:TextBox ID="txttitle" runat="server" Columns="6" /> <input type="submit" value="筛选" /></div>
<table id="orders-list" class="coupons-table">
<asp:Literal ID="Literal1" runat="server" />
<asp:Literal ID="Literal2" runat="server" />
</table>
<webdiyer:AspNetPager ID="pager" runat="server" PageSize="30" OnPageChanged="pager_PageChanged" />
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
