<%@ Page Language="C#" Inherits="tuan.Web.WebPage.ajaxPage.fare_template" %>
<div id="faretemplate-dialog">
<h3><%= isedit ? "编辑" : "新建" %>运费模板</h3>
<%-- 提交的 value 为 JSON 数组：[{"city":省份,"onefare":首件运费,"number":首件数量,"fareadd":续件运费}]，只含填了首件运费的省份 --%>
<form method="post" action="/ajax/fare_template.aspx?action=<%= isedit ? "editsave&amp;id=" + id : "addsave" %>" onsubmit="return faretemplate_save(this)">
<p>模板名称 <input type="text" name="name" value="<%= Server.HtmlEncode(name) %>" /></p>
<table class="coupons-table">
<tr><th>省份</th><th>首件运费</th><th>首件数量</th><th>续件运费</th></tr>
<% foreach (string city in citys.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)) { %>
<tr class="farecity" data-city="<%= Server.HtmlEncode(city) %>"><td><%= Server.HtmlEncode(city) %></td>
<td><input type="text" class="onefare" size="5" /></td><td><input type="text" class="number" size="5" value="1" /></td><td><input type="text" class="fareadd" size="5" /></td></tr>
<% } %>
</table>
<input type="hidden" name="value" />
<p><input type="submit" value="保存" /></p>
</form>
<script>
var faretemplate_data = <%= jsondata.Length > 0 ? jsondata : "[]" %>;
(function () {
  var rows = document.querySelectorAll('#faretemplate-dialog tr.farecity');
  for (var i = 0; i < rows.length; i++) {
    faretemplate_data.forEach(function (d) {
      if (d.city == rows[i].getAttribute('data-city')) {
        rows[i].querySelector('.onefare').value = d.onefare;
        rows[i].querySelector('.number').value = d.number;
        rows[i].querySelector('.fareadd').value = d.fareadd;
      }
    });
  }
})();
function faretemplate_save(form) {
  var rows = form.querySelectorAll('tr.farecity'), value = [];
  for (var i = 0; i < rows.length; i++) {
    var one = rows[i].querySelector('.onefare').value;
    if (one !== '') value.push({ city: rows[i].getAttribute('data-city'), onefare: one, number: rows[i].querySelector('.number').value, fareadd: rows[i].querySelector('.fareadd').value || '0' });
  }
  form.value.value = JSON.stringify(value);
  return true;
}
</script>
</div>
