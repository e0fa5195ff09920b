<%@ Control Language="C#" Inherits="tuan.Web.WebPage.UserControls.Tongji" %>
<%@ Import Namespace="tuanWeb" %>
<ul class="submenu">
  <%= AdminMenu.Item("Tongji.aspx", "统计") %>
  <%= AdminMenu.Item("Tongji_User.aspx", "用户统计") %>
</ul>
