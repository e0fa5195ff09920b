<%@ Page Language="C#" Inherits="WebPage_ShangHu" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="ShangHu" Src="~/WebPage/UserControls/ShangHu.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:ShangHu ID="ShangHu1" runat="server" />
<h2>商户列表</h2>
<div class="search">名称 <input type="text" name="username" size="12" /> <asp:Literal ID="Literal2" runat="server" /> <asp:Literal ID="Literal3" runat="server" />
<asp:Literal ID="Literal4" runat="server" /> <input type="submit" value="筛选" /></div>
<table id="orders-list" class="coupons-table">
<asp:Literal ID="Literal5" runat="server" />
<asp:Literal ID="Literal1" runat="server" />
</table>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="30" OnPageChanging="AspNetPager1_PageChanging" />
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
