<%@ Control Language="C#" Inherits="tuan.Web.WebPage.UserControls.Tongji_tuan" %>
<%@ Import Namespace="tuanWeb" %>
<ul class="submenu">
  <%= AdminMenu.Item("Tongji_tuan_Order.aspx", "订单统计") %>
  <%= AdminMenu.Item("Tongji_tuan_User.aspx", "用户统计") %>
  <%= AdminMenu.Item("Tongji_tuan_Team.aspx", "项目统计") %>
  <%= AdminMenu.Item("sms.aspx", "短信") %>
</ul>
