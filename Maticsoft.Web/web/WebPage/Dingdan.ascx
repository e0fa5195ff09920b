<%@ Control Language="C#" Inherits="Maticsoft.Web.WebPage.Dingdan" %>
<%@ Import Namespace="tuanWeb" %>
<ul class="submenu">
  <%= AdminMenu.Item("Index_Index.aspx", "返回首页") %>
  <%= AdminMenu.Item("Dingdan_Service.aspx", "当日付款") %>
  <%= AdminMenu.Item("Dingdan_Unpay.aspx", "当日未付") %>
  <%= AdminMenu.Item("Dingdan_Pay.aspx", "当日已付") %>
  <%= AdminMenu.Item("Dingdan_Pay_Today.aspx", "当日补付") %>
</ul>
