<%@ Control Language="C#" Inherits="Maticsoft.Web.WebPage.UserControls.Index" %>
<%@ Import Namespace="tuanWeb" %>
<ul class="submenu">
  <%= AdminMenu.Item("Index_Index.aspx", "首页") %>
  <%= AdminMenu.Item("Index-YaoqingFanli.aspx", "邀请返利") %>
  <%= AdminMenu.Item("Index_YaoqingFanli_Tongji.aspx", "邀请统计") %>
  <%= AdminMenu.Item("Index_CaiwuJilu.aspx", "财务记录") %>
  <%= AdminMenu.Item("Index_FankuiYijian.aspx", "意见反馈") %>
  <%= AdminMenu.Item("Index-XiangmuDabian.aspx", "项目答疑") %>
  <%= AdminMenu.Item("Index_list_comments.aspx", "用户评论") %>
  <%= AdminMenu.Item("Index-YouqingLianjie.aspx", "友情链接") %>
  <%= AdminMenu.Item("Index_DuanxinDingyue.aspx", "短信订阅") %>
  <%= AdminMenu.Item("Index_ShujuBeifen.aspx", "数据备份") %>
  <%= AdminMenu.Item("index-shujuhuifu.aspx", "数据恢复") %>
</ul>
