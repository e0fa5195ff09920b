<%@ Page Language="C#" Inherits="tuan.Web.WebPage.Index_list_comments" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="Index" Src="~/WebPage/UserControls/Index.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:Index ID="Index1" runat="server" />
<h2>用户评论</h2>
<p><a href="Index_list_comments.aspx"<%= type == 0 ? " class=\"current\"" : "" %>>全部</a> <a href="Index_list_comments.aspx?s=Y"<%= type == 1 ? " class=\"current\"" : "" %>>已处理</a> <a href="Index_list_comments.aspx?s=N"<%= type == 2 ? " class=\"current\"" : "" %>>未处理</a></p>
<div class="search">项目ID <asp:TextBox ID="txttitle" runat="server" Columns="6" /> <input type="submit" value="筛选" /></div>
<table id="orders-list" class="coupons-table">
<asp:Literal ID="Literal1" runat="server" />
<asp:Literal ID="Literal2" runat="server" />
</table>
<%= pagerhtml %>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
