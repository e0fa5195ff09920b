<%@ Control Language="C#" Inherits="Maticsoft.Web.UserControls.blocksubscribe" %>
<div class="sbox"><h3>订阅每日最新团购信息</h3>
<p><a href="/subscribe.aspx">邮件订阅</a><% if (ASSystem.Smssubscribe == 1) { %> <a class="ajaxlink" href="/ajax/system.aspx?action=smssub">短信订阅</a><% } %></p></div>
