<%@ Control Language="C#" Inherits="Maticsoft.Web.WebPage.UserControls.ShangHu" %>
<%@ Import Namespace="tuanWeb" %>
<ul class="submenu">
  <%= AdminMenu.Item("ShangHu.aspx", "商户列表") %>
  <%= AdminMenu.Item("ShangHu-Create.aspx", "新建商户") %>
</ul>
