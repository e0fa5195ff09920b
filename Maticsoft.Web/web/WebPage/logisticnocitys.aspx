<%@ Page Language="C#" Inherits="tuan.Web.WebPage.logisticnocitys" %>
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
<h2>不配送区域</h2>
<p>每家快递公司不配送的区域在<a href="/WebPage/Type_KuaidiGongsi.aspx">快递公司</a>列表中点“未送达区域设置”勾选；配送区域在<a href="/WebPage/logistic_citys.aspx">配送区域</a>中维护。</p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
