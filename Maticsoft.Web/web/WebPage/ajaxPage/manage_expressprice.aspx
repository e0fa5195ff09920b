<%@ Page Language="C#" Inherits="tuan.Web.WebPage.ajaxPage.manage_expressprice" %>
<div id="expressprice-dialog">
<h3>默认运费</h3>
<form method="post" action="/ajax/manage.aspx?action=freightedit&amp;id=<%= id %>">
<p>首件运费 <input type="text" name="oneprice" value="<%= oneprice %>" /></p>
<p>续件运费(每件) <input type="text" name="twoprice" value="<%= twoprice %>" /></p>
<p><input type="submit" value="保存" /></p>
</form>
</div>
