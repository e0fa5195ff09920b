<%@ Page Language="C#" Inherits="WebPage_Project_XinjianXiangmu" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="Project" Src="~/WebPage/UserControls/Project.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:Project ID="Project1" runat="server" />
<h2>新建项目</h2>
<!-- #include file="Project_form.inc" -->
<table class="coupons-table">
<tr><th>成团方式</th><td><asp:DropDownList ID="Conduse" runat="server">
  <asp:ListItem Value="Y" Text="以购买成功人数成团" /><asp:ListItem Value="N" Text="以产品购买数量成团" /></asp:DropDownList></td></tr>
<tr><th>购买次数</th><td><asp:DropDownList ID="Buyonce" runat="server">
  <asp:ListItem Value="Y" Text="仅购买一次" /><asp:ListItem Value="N" Text="可购买多次" Selected="True" /></asp:DropDownList></td></tr>
<tr><th>项目属性</th><td><table id="tb"></table><input type="hidden" id="totalNumber" name="totalNumber" value="0" /><input type="button" value="添加属性" onclick="additem('tb');" /></td></tr>
<tr><th>商品图片</th><td><asp:FileUpload ID="Image" runat="server" /> 或图片地址 <input type="text" name="imget" size="40" /></td></tr>
<tr><th>商品图片1</th><td><asp:FileUpload ID="Image1" runat="server" /> 或图片地址 <input type="text" name="imget1" size="40" /></td></tr>
<tr><th>商品图片2</th><td><asp:FileUpload ID="Image2" runat="server" /> 或图片地址 <input type="text" name="imget2" size="40" /></td></tr>
<tr><th>递送方式</th><td><input type="radio" name="radio" value="coupon" checked="checked" />优惠券 <input type="radio" name="radio" value="express" />快递 <input type="radio" name="radio" value="pickup" />自取</td></tr>
<tr><th>快递</th><td><span id="SPAN2" runat="server">
  <input type="radio" name="freighttype" value="0" checked="checked" />快递费 <input type="text" id="createfare" runat="server" value="0" /> 免单数量 <input type="text" id="createfarefree" runat="server" value="0" /><br />
  <input type="radio" name="freighttype" value="1" />运费模板 <asp:DropDownList ID="faretemplate_drop" runat="server" /> 免单数量 <input type="text" id="farefree2" runat="server" value="0" /><br />
  配送说明 <textarea id="createexpress" runat="server" cols="60" rows="3"></textarea></span></td></tr>
</table>
<p><input type="submit" value="新建" /></p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
