<%@ Page Language="C#" %>
<div id="coupon-dialog" class="dialog-box">
  <h3>验证/消费</h3>
  <form action="/ajax/coupon.aspx" onsubmit="return X.get('/ajax/coupon.aspx?' + jQuery(this).serialize())">
    <input type="hidden" name="action" value="query" />
    <p>编号 <input type="text" name="id" /></p>
    <p>密码 <input type="text" name="secret" /></p>
    <p><input type="submit" value="查询" onclick="this.form.elements['action'].value='query';" />
       <input type="submit" value="消费" onclick="this.form.elements['action'].value='consume';" /></p>
  </form>
  <div id="coupon-dialog-display-id"></div>
</div>
