<%@ Control Language="C#" Inherits="Maticsoft.Web.WebPage.UserControls.SheZhi" %>
<%@ Import Namespace="tuanWeb" %>
<ul class="submenu">
  <%= AdminMenu.Item("SheZhi_Jiben.aspx", "基本设置") %>
  <%= AdminMenu.Item("SheZhi_XuanXiang.aspx", "选项设置") %>
  <%= AdminMenu.Item("SheZhi_Zhifu.aspx", "支付方式") %>
  <%= AdminMenu.Item("SheZhi_Youjian.aspx", "邮件设置") %>
  <%= AdminMenu.Item("SheZhi_Duanxin.aspx", "短信设置") %>
  <%= AdminMenu.Item("SheZhi_Pifu.aspx", "皮肤设置") %>
  <%= AdminMenu.Item("Shezhi-GongGao.aspx", "公告") %>
  <%= AdminMenu.Item("SheZhi_GongGaoList.aspx", "广告位") %>
  <%= AdminMenu.Item("SheZhi_api.aspx", "API") %>
  <%= AdminMenu.Item("SheZhi_Shengji.aspx", "升级") %>
</ul>
