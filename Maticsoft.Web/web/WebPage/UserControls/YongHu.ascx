<%@ Control Language="C#" Inherits="tuan.Web.WebPage.UserControls.YongHu" %>
<%@ Import Namespace="tuanWeb" %>
<ul class="submenu">
  <%= AdminMenu.Item("User.aspx", "用户列表") %>
</ul>
