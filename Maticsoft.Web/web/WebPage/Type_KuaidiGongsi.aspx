<%@ Page Language="C#" Inherits="WebPage_Type_KuaidiGongsi" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="logistics" Src="~/WebPage/UserControls/logistics.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:logistics ID="logistics1" runat="server" />
<p><a class="ajaxlink" href="/ajax/manage.aspx?action=categoryedit&amp;zone=express">新建快递公司</a></p>
<table class="coupons-table">
<asp:Literal ID="Literal1" runat="server" />
<asp:Literal ID="Literal2" runat="server" />
</table>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanging="AspNetPager1_PageChanging" />
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
