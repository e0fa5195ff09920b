<%@ Page Language="C#" Inherits="Maticsoft.Web.shopcart.confirmation" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<h2>确认订单</h2>
<asp:HiddenField ID="hiorderid" runat="server" />
<table class="order-table" id="order-lines">
  <tr><th>商品</th><th>单价</th><th>数量</th><th>代金券</th></tr>
  <% int n = 0; foreach (Maticsoft.Model.orderdetail d in detaillist) { Maticsoft.Model.Team t = teambll.GetModel(d.Teamid); %>
  <tr><td><%= GetTeam(d.Teamid.ToString()) %></td><td><%= GetMoney(d.Teamprice) %></td><td><%= d.Num %>
    <% if (t != null && Maticsoft.BLL.Order.Getbulletin(t.Bulletin) != "") { %><br />规格 <%= Server.HtmlEncode(t.Bulletin) %>：<input type="text" name="rule<%= n %>" placeholder="颜色:红" /> 数量 <input type="text" name="num<%= n %>" value="<%= d.Num %>" size="3" /><% n++; } %></td>
    <td><% if (d.Carno != null && d.Carno != "") { %><%= d.Carno %> -<%= d._Credit %><% } else if (t != null && t.Card > 0) { %><a class="ajaxlink" href="/ajax/coupon.aspx?action=card&amp;orderid=<%= d.Order_id %>&amp;detailid=<%= d.Id %>">使用代金券</a><% } %></td></tr>
  <% } %>
</table>
<p>运费 <%= ASSystem.Currency %><span id="fare"><%= GetMoney(fare) %></span> 总计 <%= ASSystem.Currency %><span id="totalprice"><%= GetMoney(totalprice) %></span></p>
<h3>收货信息</h3>
<p>收货人 <input type="text" name="realname" value="<%= Server.HtmlEncode(ordermodel.Realname ?? "") %>" /></p>
<p>手机号码 <input type="text" name="mobile" value="<%= Server.HtmlEncode(ordermodel.Mobile ?? "") %>" /></p>
<p>省市区 <span id="province"></span><span id="county"></span></p>
<p>地址 <input type="text" name="address" size="50" value="<%= Server.HtmlEncode(ordermodel.Address ?? "") %>" /></p>
<p>邮政编码 <input type="text" name="zipcode" value="<%= Server.HtmlEncode(ordermodel.Zipcode ?? "") %>" /></p>
<% if (payselectexpress) { %><p>快递 <% foreach (Maticsoft.Model.Category c in new Maticsoft.BLL.Category().GetModelList("Zone='express'")) { %><label><input type="radio" name="express" value="<%= c.Id %>" /><%= c.Name %></label> <% } %></p><% } %>
<p>备注 <textarea id="txtremark" runat="server" rows="3" cols="50"></textarea></p>
<p><input type="submit" name="btnadd" value="确认订单，付款" /></p>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
<script>
function load(url) { var x = new XMLHttpRequest(); x.open('GET', url, false); x.send(); return x.responseText; }
function changecity(pid) {
  var s = document.querySelector('select[pid="' + pid + '"]'), o = s.options[s.selectedIndex];
  if (pid == 0) {
    document.getElementById('county').innerHTML = o.getAttribute('oid') ? load('/ajax/citylist.aspx?pid=' + o.getAttribute('oid')) : '';
    var c = document.querySelector('#county select'); if (c) c.name = 'county';
    var f = parseFloat(load('/ajax/getfare.aspx?id=<%= hiorderid.Value %>&city=' + encodeURIComponent(s.value))) || 0;
    document.getElementById('totalprice').innerHTML = (parseFloat('<%= totalprice - fare %>') + f).toFixed(2);
    document.getElementById('fare').innerHTML = f.toFixed(2);
  }
}
document.getElementById('province').innerHTML = load('/ajax/citylist.aspx?pid=0');
</script>
</body>
</html>
