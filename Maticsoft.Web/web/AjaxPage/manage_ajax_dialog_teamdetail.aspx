<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.ajaxPage.manage_ajax_dialog_teamdetail" %>
<div id="order-pay-dialog" class="order-pay-dialog-c">
  <h3><span class="close" onclick="return X.boxClose();">关闭</span>项目详情</h3>
  <table class="coupons-table">
    <tr><th>项目名称</th><td><span id="title" runat="server"></span></td></tr>
    <tr><th>起止时间</th><td><span id="begin_time" runat="server"></span> 至 <span id="end_time" runat="server"></span></td></tr>
    <tr><th>项目状态</th><td><span id="state" runat="server"></span></td></tr>
    <tr><th>最低/最高数量</th><td><span id="team_min_number" runat="server"></span> / <span id="team_max_number" runat="server"></span></td></tr>
    <tr><th>市场价/团购价</th><td><span id="team_market_price" runat="server"></span> / <span id="team_team_price" runat="server"></span></td></tr>
    <tr><th>当前人数</th><td><span id="team_now_number" runat="server"></span></td></tr>
    <tr><th>购买数量</th><td><span id="buycount" runat="server"></span></td></tr>
    <tr><th><span id="system_couponname" runat="server">优惠券</span></th><td><span id="couponcount" runat="server"></span> (<span id="couponcount_buycount" runat="server"></span>)</td></tr>
    <tr><th>支付</th><td>在线 <span id="moneyit_onlinepay" runat="server"></span> 余额 <span id="moneyit_creditpay" runat="server"></span> 代金券 <span id="moneyit_cardpay" runat="server"></span> 合计 <span id="moneyit_sumpay" runat="server"></span></td></tr>
    <tr><th>订阅</th><td>邮件 <span id="subcount" runat="server"></span> 短信 <span id="smssubcount" runat="server"></span></td></tr>
  </table>
  <% int teamid = Utils.Helper.GetInt(Request.QueryString["id"], 0); %>
  <p>
    <a class="ajaxlink" href="/ajax/manage.aspx?action=noticesms&amp;id=<%= teamid %>&amp;nid=0">短信通知购买者</a>
    <a class="ajaxlink" href="/ajax/manage.aspx?action=noticesmssubscribe&amp;id=<%= teamid %>&amp;nid=0">短信通知订阅者</a>
    <a class="ajaxlink" href="/ajax/manage.aspx?action=noticesubscribe&amp;id=<%= teamid %>&amp;nid=0">邮件通知订阅者</a>
    <a class="ajaxlink" href="/ajax/manage.aspx?action=teamcoupon&amp;id=<%= teamid %>">补发优惠券</a>
  </p>
</div>
