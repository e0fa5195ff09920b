<%@ Page Language="C#" Inherits="Maticsoft.Web.AjaxPage.ajax_dialog_smssub" %>
<div id="order-pay-dialog" class="order-pay-dialog-c">
  <h3>短信订阅 <%= city["Name"] %> 每日团购</h3>
  <p>输入手机号码，每天免费收到<%= city["Name"] %>的团购信息。</p>
  <form id="smssub-form" onsubmit="return X.get('/ajax/system.aspx?action=smssubscribe&amp;' + jQuery(this).serialize())">
    <input type="hidden" name="city_id" value="<%= city["Id"] %>" />
    <p>手机号码 <input type="text" name="mobile" maxlength="11" /></p>
    <p><input type="submit" value="订阅" /></p>
  </form>
</div>
