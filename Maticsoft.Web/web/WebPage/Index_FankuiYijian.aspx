<%@ Page Language="C#" Inherits="WebPage_Index_FankuiYijian" %>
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
<h2>意见反馈</h2>
<div class="search">内容 <asp:TextBox ID="likename" runat="server" Columns="16" />
<asp:DropDownList ID="cate" runat="server"><asp:ListItem Value="">全部类型</asp:ListItem><asp:ListItem Value="suggest">意见反馈</asp:ListItem><asp:ListItem Value="seller">商务合作</asp:ListItem></asp:DropDownList>
<asp:Button ID="Button1" runat="server" Text="筛选" /></div>
<table id="orders-list" class="coupons-table">
<asp:Literal ID="Literal1" runat="server" />
<asp:Literal ID="Literal2" runat="server" />
</table>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="30" OnPageChanging="AspNetPager1_PageChanging" />
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
