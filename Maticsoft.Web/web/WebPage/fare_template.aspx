<%@ Page Language="C#" Inherits="tuan.Web.WebPage.fare_template" %>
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
<p><a class="ajaxlink" href="/ajax/fare_template.aspx?action=add">新建运费模板</a></p>
<table class="coupons-table">
<tr><th>ID</th><th>模板名称</th><th>操作</th></tr>
<asp:Repeater ID="repeater_datalist" runat="server" OnItemCommand="repeater_datalist_ItemCommand"><ItemTemplate>
<tr><td><asp:Label ID="key" runat="server" Text='<%# Eval("id") %>' /></td><td><%# Server.HtmlEncode(Eval("name").ToString()) %></td>
<td class="op"><a class="ajaxlink" href="/ajax/fare_template.aspx?action=edit&amp;id=<%# Eval("id") %>">编辑</a> <asp:Button ID="delete" runat="server" CommandName="Delete" Text="删除" OnClientClick="return confirm('确定删除本运费模板吗？')" /></td></tr>
</ItemTemplate></asp:Repeater>
<% if (!hasData) { %><tr><td colspan="3">暂无运费模板</td></tr><% } %>
</table>
<webdiyer:AspNetPager ID="AspNetPager2" runat="server" OnPageChanging="AspNetPager2_PageChanging" />
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
