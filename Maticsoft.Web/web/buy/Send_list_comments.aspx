<%@ Page Language="C#" Inherits="tuan.Web.buy.Send_list_comments" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="MyWebside" Src="~/UserControls/MyWebside.ascx" %>
<%@ Register TagPrefix="uc" TagName="comment_right" Src="~/UserControls/comment_right.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<uc:MyWebside ID="MyWebside1" runat="server" />
<h2>我的点评</h2>
<div id="my-comments"><asp:Literal ID="Literal1" runat="server" /></div>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="10" OnPageChanged="AspNetPager1_PageChanged" />
<uc:comment_right ID="comment_right1" runat="server" />
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
