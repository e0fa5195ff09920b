<%@ Control Language="C#" Inherits="Maticsoft.Web.WebPage.UserControls.DiaoCha" %>
<%@ Import Namespace="tuanWeb" %>
<ul class="submenu">
  <%= AdminMenu.Item("DiaoCha.aspx", "调查") %>
  <%= AdminMenu.Item("DiaoCha_Wenti.aspx", "问题") %>
  <%= AdminMenu.Item("Diaocha_Fankui.aspx", "反馈") %>
</ul>
