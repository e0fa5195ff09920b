<%@ Page Language="C#" Inherits="tuan.Web.AjaxPage.ajax_dialog_printtemplate" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>快递单</title></head>
<body>
<%-- actionstring: add | edit|模板ID | print|模板ID；printdata: {"order":[{orderid,express_no,textBlock1..12}]}，textBlock1-5 发货人，6-10 收货人，11 发货备注，12 订单内容 --%>
<div id="template" data-action="<%= actionstring %>"></div>
<div id="sheets"></div>
<script>
var printdata = <%= printdata.Length > 0 ? printdata : "null" %>;
var labels = ['发货人', '发货人电话', '发货单位', '发货地址', '发货邮编', '收货人', '收货人电话', '收货地址', '收货邮编', '备注', '发货备注', '订单'];
if (printdata) {
  var sheets = document.getElementById('sheets');
  printdata.order.forEach(function (o) {
    var t = document.createElement('table');
    t.border = 1;
    t.style.pageBreakAfter = 'always';
    [['订单编号', o.orderid], ['快递单号', o.express_no]].concat(labels.map(function (l, i) { return [l, o['textBlock' + (i + 1)]]; })).forEach(function (r) {
      var tr = t.insertRow(-1);
      tr.insertCell(-1).textContent = r[0];
      tr.insertCell(-1).textContent = r[1];
    });
    sheets.appendChild(t);
  });
  window.print();
} else {
  document.getElementById('template').textContent = '<%= actionstring %>' == '' ? '' : '快递单模板 ' + '<%= actionstring %>';
}
</script>
</body>
</html>
