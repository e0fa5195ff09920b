<%@ Page Language="C#" %>
<div id="coupon-dialog" class="dialog-box">
  <h3>验证/消费</h3>
  <form action="/ajax/coupon.aspx" onsubmit="var f=this.elements,x=new XMLHttpRequest();x.open('GET','/ajax/coupon.aspx?action='+f['action'].value+'&amp;id='+encodeURIComponent(f['id'].value)+'&amp;secret='+encodeURIComponent(f['secret'].value),false);x.send();var d=JSON.parse(x.responseText).data.data;document.getElementById(d.id).innerHTML=d.html;return false;">
    <input type="hidden" name="action" value="query" />
    <p>编号 <input type="text" name="id" /></p>
    <p>密码 <input type="text" name="secret" /></p>
    <p><input type="submit" value="查询" onclick="this.form.elements['action'].value='query';" />
       <input type="submit" value="消费" onclick="this.form.elements['action'].value='consume';" /></p>
  </form>
  <div id="coupon-dialog-display-id"></div>
</div>
