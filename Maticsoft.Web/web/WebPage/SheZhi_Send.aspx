<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.SheZhi_Send" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="print" Src="~/WebPage/UserControls/print.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:print ID="logistics1" runat="server" />
<h2>发货人信息(打印在快递单上)</h2>
<p>发货人 <input type="text" name="sendname" value="<%= Server.HtmlEncode(sendname) %>" /></p>
<p>联系电话 <input type="text" name="mobile" value="<%= Server.HtmlEncode(mobile) %>" /></p>
<p>发货地址 <input type="text" name="address" value="<%= Server.HtmlEncode(address) %>" /></p>
<p>邮编 <input type="text" name="zipcode" value="<%= Server.HtmlEncode(zipcode) %>" /></p>
<p>发货单位 <input type="text" name="danwei" value="<%= Server.HtmlEncode(danwei) %>" /></p>
<p>投诉电话 <input type="text" name="tuosu" value="<%= Server.HtmlEncode(tuosu) %>" /></p>
<p>客服电话 <input type="text" name="kefu" value="<%= Server.HtmlEncode(kefu) %>" /></p>
<p>备注 <input type="text" name="remark" value="<%= Server.HtmlEncode(remark) %>" /></p>
<p><input type="submit" name="commit" value="保存" /></p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
