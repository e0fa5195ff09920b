<%@ Control Language="C#" Inherits="tuan.Web.WebPage.UserControls.YingXiao" %>
<%@ Import Namespace="tuanWeb" %>
<ul class="submenu">
  <%= AdminMenu.Item("YingXiao_DuanxinQunfa.aspx", "短信群发") %>
  <%= AdminMenu.Item("YingXiao_ShujuXiazai.aspx", "手机号下载") %>
  <%= AdminMenu.Item("YingXiao_ShujuXiazai_User.aspx", "用户下载") %>
  <%= AdminMenu.Item("YingXiao_ShujuXiazai_Team.aspx", "订单下载") %>
  <%= AdminMenu.Item("YingXiao_ShujuXiazai_Youhui.aspx", "优惠券下载") %>
</ul>
