<%@ Page Language="C#" Inherits="Maticsoft.Web.AjaxPage.manage_ajax_dialog_miscsms" %>
<div id="misc-sms-dialog">
<h3>发送短信</h3>
<form action="/ajax/misc.aspx" method="post">
<input type="hidden" name="action" value="smssend" />
<input type="hidden" name="v" value="<%= Server.HtmlEncode(mobile) %>" />
<p>手机号码：<%= Server.HtmlEncode(mobile) %></p>
<p><textarea name="content" rows="5" cols="40"></textarea></p>
<p><input type="submit" value="发送" /></p>
</form>
</div>
