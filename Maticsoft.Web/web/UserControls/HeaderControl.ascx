<%@ Control Language="C#" Inherits="UserControls_HeaderControl" %>
<div id="hdw">
  <div id="logo"><a href="/WebPage/Index_Index.aspx"><%= ASSystem != null ? ASSystem.abbreviation : "" %>管理后台</a></div>
  <div id="user"><span><%= UserName %></span> <a href="/index.aspx" target="_blank">网站首页</a> <a href="/WebPage/logout.aspx">退出</a></div>
  <ul id="nav">
    <li id="index" runat="server"><a href="/WebPage/Index_Index.aspx">首页</a></li>
    <li id="program" runat="server"><a href="/WebPage/Project_DangqianXiangmu.aspx">项目</a></li>
    <li id="order" runat="server"><a href="/WebPage/Dingdan_DangqiDingdan.aspx">订单</a></li>
    <li id="youhuiquan" runat="server"><a href="/WebPage/Youhui_Weixiaofei.aspx">优惠券</a></li>
    <li id="user" runat="server"><a href="/WebPage/User.aspx">用户</a></li>
    <li id="shanghu" runat="server"><a href="/WebPage/ShangHu.aspx">商户</a></li>
    <li id="yingxiao" runat="server"><a href="/WebPage/YingXiao_DuanxinQunfa.aspx">营销</a></li>
    <li id="leibie" runat="server"><a href="/WebPage/Type_XiangmuFenlei.aspx">类别</a></li>
    <li id="diaocha" runat="server"><a href="/WebPage/DiaoCha.aspx">调查</a></li>
    <li id="shezhi" runat="server"><a href="/WebPage/SheZhi_Jiben.aspx">设置</a></li>
    <li id="tongji" runat="server"><a href="/WebPage/Tongji.aspx">统计</a></li>
    <li id="fuwu" runat="server"><a href="/WebPage/Type_KuaidiGongsi.aspx">物流</a></li>
  </ul>
  <!-- #include file="sysmsg.inc" -->
</div>
