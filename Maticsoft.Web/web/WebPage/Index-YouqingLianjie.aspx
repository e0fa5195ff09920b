<%@ Page Language="C#" Inherits="WebPage_Index_YouqingLianjie" %>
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
<h2>友情链接 <a class="ajaxlink" href="/ajax/misc.aspx?action=link">新建</a></h2>
<table id="orders-list" class="coupons-table">
<asp:Literal ID="Literal1" runat="server" />
<asp:Literal ID="Literal2" runat="server" />
</table>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="30" OnPageChanging="AspNetPager1_PageChanging" />
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
