<%@ Control Language="C#" Inherits="tuan.Web.WebPage.UserControls.Youhui" %>
<%@ Import Namespace="tuanWeb" %>
<ul class="submenu">
  <%= AdminMenu.Item("Youhui_Weixiaofei.aspx", "未消费券") %>
  <%= AdminMenu.Item("Youhui_XinjianDaijin.aspx", "新建代金券") %>
  <%= AdminMenu.Item("Youhui_WeiDaijinquan.aspx", "未用代金券") %>
  <%= AdminMenu.Item("Youhui_Daijinquan.aspx", "代金券") %>
</ul>
