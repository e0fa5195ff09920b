<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.Project_BianjiXiangmu" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="Project" Src="~/WebPage/UserControls/Project.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:Project ID="Project1" runat="server" />
<h2>编辑项目：<asp:Literal ID="Literal1" runat="server" /></h2>
<!-- #include file="Project_form.inc" -->
<table class="coupons-table">
<tr><th>时间</th><td><span class="<%= beginCss %>">开始<%= begin %></span> <span class="<%= endCss %>">结束<%= end %></span></td></tr>
<tr><th>成团方式</th><td><asp:DropDownList ID="Conduse" runat="server" /></td></tr>
<tr><th>购买次数</th><td><asp:DropDownList ID="Buyonce" runat="server" /></td></tr>
<tr><th>项目属性</th><td><table id="tb"><%= bulletin %></table><input type="hidden" id="totalNumber" name="totalNumber" value="0" /><input type="button" value="添加属性" onclick="additem('tb');" /></td></tr>
<tr><th>商品图片</th><td><span id="ImageSet" runat="server"></span> <asp:FileUpload ID="Image" runat="server" /> 或图片地址 <input type="text" name="imget" size="40" /></td></tr>
<tr><th>商品图片1</th><td><span id="lblImg1" runat="server"></span><asp:HiddenField ID="hfimg1" runat="server" /> <asp:FileUpload ID="Image1" runat="server" /> 或图片地址 <input type="text" name="imget1" size="40" /></td></tr>
<tr><th>商品图片2</th><td><span id="lblImg2" runat="server"></span><asp:HiddenField ID="hfimg2" runat="server" /> <asp:FileUpload ID="Image2" runat="server" /> 或图片地址 <input type="text" name="imget2" size="40" /></td></tr>
<tr><th>递送方式</th><td><input type="radio" name="radio" value="coupon" <%= youhuiquan1 %> />优惠券 <input type="radio" name="radio" value="express" <%= kuaidi1 %> />快递</td></tr>
<tr style="<%= kuaidi %>"><th>快递</th><td><span id="SPAN2" runat="server">
  <input type="radio" name="freighttype" value="0"<%= isfaretemplate ? "" : " checked=\"checked\"" %> />快递费 <input type="text" id="createfare" runat="server" /> 免单数量 <input type="text" id="createfarefree" runat="server" /><br />
  <input type="radio" name="freighttype" value="1"<%= isfaretemplate ? " checked=\"checked\"" : "" %> />运费模板 <asp:DropDownList ID="faretemplate_drop" runat="server" /> 免单数量 <input type="text" id="farefree2" runat="server" /><br />
  配送说明 <textarea id="createexpress" runat="server" cols="60" rows="3"></textarea></span></td></tr>
<tr style="<%= youhuiquan %>"><th>优惠券</th><td>按优惠券发放，用户凭券消费</td></tr>
<tr<%= hidden ? " style=\"display:none\"" : "" %>><th>成团人数</th><td><span id="SPAN4" runat="server">
  <input type="checkbox" name="manualupdate" value="1" <%= headYes %> />手动修改 当前人数 <input type="text" name="now_number" value="<%= headSum %>" /><br />
  追加时限销售：每 <input type="text" name="team_create_now_time" value="<%= time_state %>" /> 分钟增加 <input type="text" name="team_create_now_update" value="<%= update_value %>" /> 人<br />
  审单 <input type="text" name="team_create_autolimit" value="<%= Autolimit %>" /></span></td></tr>
</table>
<p><input type="submit" value="保存" /></p>
<uc:FooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
