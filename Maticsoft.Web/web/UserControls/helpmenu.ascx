<%@ Control Language="C#" Inherits="tuan.Web.UserControls.helpmenu" %>
<div class="sbox" id="helpmenu"><h3>帮助</h3>
<ul><%= strNav %>
  <li><a href="/help/tour.aspx?type=tour">玩转<%= ASSystem.abbreviation %></a></li>
  <li><a href="/help/faqs.aspx?type=faqs">常见问题</a></li>
  <li><a href="/help/1tuan.aspx?type=1tuan">什么是<%= ASSystem.abbreviation %></a></li>
  <li><a href="/help/api.aspx?type=api">开发API</a></li>
  <li><a href="/help/pendant.aspx?type=pendant">团购挂件</a></li>
  <li><a href="/help/link.aspx">友情链接</a></li>
</ul></div>
