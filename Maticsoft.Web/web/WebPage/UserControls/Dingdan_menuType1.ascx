<%@ Control Language="C#" Inherits="tuan.Web.WebPage.UserControls.Dingdan_menuType1" %>
<%@ Import Namespace="tuanWeb" %>
<ul class="submenu">
  <%= AdminMenu.Item("Dingdan_DangqiDingdan.aspx", "所有订单") %>
  <%= AdminMenu.Item("Dingdan_WeifuDingdan.aspx", "未付订单") %>
  <%= AdminMenu.Item("Dingdan_cancel.aspx", "取消订单") %>
</ul>
