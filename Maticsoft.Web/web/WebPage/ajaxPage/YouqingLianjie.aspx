<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.ajaxPage.YouqingLianjie" %>
<div id="order-pay-dialog" class="order-pay-dialog-c">
<h3><span id="order-pay-dialog-close" class="close" onclick="return X.boxClose();">关闭</span><%= id > 0 ? "编辑" : tit %>友情链接</h3>
<form method="post" action="/webpage/ajaxPage/YouqingLianjie.aspx?id=<%= id %>">
<table width="96%" class="coupons-table-xq">
<tr><td width="80">网站名称</td><td><input type="text" name="title" value="<%= HttpUtility.HtmlAttributeEncode(links["Title"]) %>" /></td></tr>
<tr><td>网站网址</td><td><input type="text" name="url" value="<%= HttpUtility.HtmlAttributeEncode(links["url"]) %>" /></td></tr>
<tr><td>LOGO地址</td><td><input type="text" name="logo" value="<%= HttpUtility.HtmlAttributeEncode(links["Logo"]) %>" /></td></tr>
<tr><td>排序</td><td><input type="text" name="sort_order" value="<%= HttpUtility.HtmlAttributeEncode(links["Sort_order"] ?? "0") %>" /></td></tr>
<tr><td></td><td><input type="submit" name="buttontype" value="确定" /></td></tr>
</table>
</form>
</div>
