<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.YingXiao_ShujuXiazai_Team" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="YingXiao" Src="~/WebPage/UserControls/YingXiao.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:YingXiao ID="YingXiao1" runat="server" />
<h2>订单下载</h2>
<p>项目ID <input type="text" name="team_id" /> (不填为全部项目)</p>
<p>支付状态 <label><input type="checkbox" name="state[]" value="pay" checked="checked" />已支付</label> <label><input type="checkbox" name="state[]" value="unpay" />未支付</label></p>
<p>支付方式
  <label><input type="checkbox" name="service[]" value="alipay" checked="checked" />支付宝</label>
  <label><input type="checkbox" name="service[]" value="yeepay" checked="checked" />易宝</label>
  <label><input type="checkbox" name="service[]" value="tenpay" checked="checked" />财付通</label>
  <label><input type="checkbox" name="service[]" value="chinabank" checked="checked" />网银在线</label>
  <label><input type="checkbox" name="service[]" value="chinamobilepay" checked="checked" />手机支付</label>
  <label><input type="checkbox" name="service[]" value="credit" checked="checked" />余额付款</label>
  <label><input type="checkbox" name="service[]" value="cash" checked="checked" />线下支付</label></p>
<p>配送 <label><input type="checkbox" name="receive" value="0" checked="checked" />优惠券/自取</label> <label><input type="checkbox" name="receive" value="1" checked="checked" />快递</label></p>
<p>支付日期 <input type="text" name="txtstart" onfocus="WdatePicker()" /> 至 <input type="text" name="txtend" onfocus="WdatePicker()" /></p>
<p><input type="submit" value="下载" /></p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
