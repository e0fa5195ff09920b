<%@ Control Language="C#" Inherits="Maticsoft.Web.WebPage.UserControls.Project" %>
<%@ Import Namespace="tuanWeb" %>
<ul class="submenu">
  <%= AdminMenu.Item("Project_DangqianXiangmu.aspx", "当前项目") %>
  <%= AdminMenu.Item("Project_WeiKaishixiangmu.aspx", "未开始项目") %>
  <%= AdminMenu.Item("Project_ChenggongXiangmu.aspx", "成功项目") %>
  <%= AdminMenu.Item("Project_ShibaiXiangmu.aspx", "失败项目") %>
  <%= AdminMenu.Item("Project_XinjianXiangmu.aspx", "新建项目") %>
</ul>
