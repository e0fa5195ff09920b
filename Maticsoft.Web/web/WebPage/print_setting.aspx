<%@ Page Language="C#" Inherits="tuan.Web.WebPage.print_setting" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="print" Src="~/WebPage/UserControls/print.ascx" %>
<%@ Register TagPrefix="uc" TagName="Tongji_tuan" Src="~/WebPage/UserControls/Tongji_tuan.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:Tongji_tuan ID="Tongji1" runat="server" />
<uc:print ID="logistics1" runat="server" />
<p><a href="/AjaxPage/ajax_dialog_printtemplate.aspx?action=add" target="_blank">新建快递单模板</a></p>
<table class="coupons-table">
<tr><th>ID</th><th>模板名称(快递公司英文名)</th><th>操作</th></tr>
<asp:Repeater ID="repeater_datalist" runat="server"><ItemTemplate>
<tr><td><%# Eval("id") %></td><td><%# Server.HtmlEncode(Eval("template_name").ToString()) %></td>
<td class="op"><a href="/AjaxPage/ajax_dialog_printtemplate.aspx?action=edit&amp;id=<%# Eval("id") %>" target="_blank">编辑</a></td></tr>
</ItemTemplate></asp:Repeater>
<% if (!hasData) { %><tr><td colspan="3">暂无模板</td></tr><% } %>
</table>
<webdiyer:AspNetPager ID="AspNetPager2" runat="server" OnPageChanging="AspNetPager2_PageChanging" />
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
