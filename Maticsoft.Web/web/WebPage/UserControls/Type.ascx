<%@ Control Language="C#" Inherits="Maticsoft.Web.WebPage.UserControls.Type" %>
<%@ Import Namespace="tuanWeb" %>
<ul class="submenu">
  <%= AdminMenu.Item("Type_XiangmuFenlei.aspx", "项目分类") %>
  <%= AdminMenu.Item("Type_ShanghuFenlei.aspx", "商户分类") %>
  <%= AdminMenu.Item("Type_YonghuDengji.aspx", "用户等级") %>
  <%= AdminMenu.Item("Type_BBSfenLei.aspx", "讨论区分类") %>
</ul>
