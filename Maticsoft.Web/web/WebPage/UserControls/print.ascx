<%@ Control Language="C#" Inherits="tuan.Web.WebPage.UserControls.print" %>
<ul class="submenu">
  <li<%= selected == 0 ? " class=\"dangqian\"" : "" %>><a href="/WebPage/print_setting.aspx">快递单模板</a></li>
  <li<%= selected == 1 ? " class=\"dangqian\"" : "" %>><a href="/WebPage/SheZhi_Send.aspx">发货人信息</a></li>
</ul>
