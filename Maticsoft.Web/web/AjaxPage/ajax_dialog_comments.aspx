<%@ Page Language="C#" Inherits="tuan.Web.AjaxPage.ajax_dialog_comments" %>
<div id="comment-dialog"><h3>发表点评</h3>
<p><textarea id="comment-content" name="content" rows="6" cols="50"><%= Server.HtmlEncode(content) %></textarea></p>
<p><input type="button" value="提交" onclick="X.get('/ajax/list_comments.aspx?Id=<%= Server.UrlEncode(Id) %>&uid=<%= Server.UrlEncode(uid) %>&content=' + encodeURIComponent(document.getElementById('comment-content').value))" /></p></div>
