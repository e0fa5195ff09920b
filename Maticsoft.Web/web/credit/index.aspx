<%@ Page Language="C#" Inherits="Maticsoft.Web.credit.index" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="MyWebside" Src="~/UserControls/MyWebside.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockcredit" Src="~/UserControls/blockcredit.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockcredittip" Src="~/UserControls/blockcredittip.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<uc:MyWebside ID="MyWebside1" runat="server" />
<h2>账户余额</h2>
<p>您当前的账户余额：<%= ASSystem.Currency %><span id="user-money"><%= GetMoney(usermodel.Money) %></span></p>
<table class="coupons-table">
  <tr><th>时间</th><th>详情</th><th>收支</th><th>金额</th></tr>
  <% foreach (Maticsoft.Model.Flow f in flowlist) { string[] ids = (f.Detail_id ?? "").Split(new string[] { "as" }, StringSplitOptions.None); %>
  <tr><td><%= f.Create_time %></td>
    <td><% if (f.Action == "buy" && ids.Length > 2) { %>购买 <%= GetTeam(ids[0], ids[2]) %><% } else if (f.Action == "store") { %>线下充值<% } else if (f.Action == "charge") { %>在线充值<% } else if (f.Action == "cash") { %>现金支付<% } else if (f.Action == "refund") { %>退款<% } else if (f.Action == "invite") { %>邀请返利 <%= Getname(f.Detail_id) %><% } else { %><%= f.Action %> <%= Server.HtmlEncode(f.Detail ?? "") %><% } %></td>
    <td><%= f.Direction == "income" ? "收入" : "支出" %></td><td><%= ASSystem.Currency %><%= GetMoney(f.Money) %></td></tr>
  <% } %>
</table>
<%= strpage %>
</form>
<h3>在线充值</h3>
<form action="/order/charge.aspx" method="get">
<p>充值金额 <input type="text" name="fee" /> <input type="hidden" name="orderid" value="<%= Maticsoft.BLL.Order.orderid(usermodel.Id.ToString()) %>" />
<% if (!string.IsNullOrEmpty(ASSystem.alipaymid)) { %><label><input type="radio" name="paytype" value="alipay" />支付宝</label><% } %>
<% if (!string.IsNullOrEmpty(ASSystem.tenpaymid)) { %><label><input type="radio" name="paytype" value="tenpay" />财付通</label><% } %>
<input type="submit" value="充值" /></p>
</form>
<uc:blockcredit ID="blockcredit1" runat="server" />
<uc:blockcredittip ID="blockcredittip1" runat="server" />
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</body>
</html>
