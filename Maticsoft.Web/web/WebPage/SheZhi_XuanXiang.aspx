<%@ Page Language="C#" Inherits="WebPage_SheZhi_XuanXiang" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="SheZhi" Src="~/WebPage/UserControls/SheZhi.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:SheZhi ID="SheZhi1" runat="server" />
<h2>选项设置</h2>
<table>
<tr><td>导航显示合作商户</td><td><asp:DropDownList ID="navpartner" runat="server" /></td></tr>
<tr><td>导航显示秒杀</td><td><asp:DropDownList ID="navseconds" runat="server" /></td></tr>
<tr><td>导航显示商品</td><td><asp:DropDownList ID="navgoods" runat="server" /></td></tr>
<tr><td>导航显示论坛</td><td><asp:DropDownList ID="navforum" runat="server" /></td></tr>
<tr><td>导航显示用户点评</td><td><asp:DropDownList ID="navUserreview" runat="server" /></td></tr>
<tr><td>开启点评</td><td><asp:DropDownList ID="UserreviewYesOrNo" runat="server" /></td></tr>
<tr><td>点评返利</td><td><input type="text" name="DetailMoney" value="<%= DetailMoney %>" /></td></tr>
<tr><td>显示失败原因</td><td><asp:DropDownList ID="displayfailure" runat="server" /></td></tr>
<tr><td>项目答疑</td><td><asp:DropDownList ID="teamask" runat="server" /></td></tr>
<tr><td>秒杀用余额</td><td><asp:DropDownList ID="creditseconds" runat="server" /></td></tr>
<tr><td>短信订阅</td><td><asp:DropDownList ID="smssubscribe" runat="server" /></td></tr>
<tr><td>繁体中文</td><td><asp:DropDownList ID="trsimple" runat="server" /></td></tr>
<tr><td>显示节省金额</td><td><asp:DropDownList ID="moneysave" runat="server" /></td></tr>
<tr><td>商户后台显示全部项目</td><td><asp:DropDownList ID="teamwhole" runat="server" /></td></tr>
<tr><td>团购分类</td><td><asp:DropDownList ID="cateteam" runat="server" /></td></tr>
<tr><td>商户分类</td><td><asp:DropDownList ID="catepartner" runat="server" /></td></tr>
<tr><td>商户城市</td><td><asp:DropDownList ID="citypartner" runat="server" /></td></tr>
<tr><td>秒杀分类</td><td><asp:DropDownList ID="cateseconds" runat="server" /></td></tr>
<tr><td>商品分类</td><td><asp:DropDownList ID="categoods" runat="server" /></td></tr>
<tr><td>注册验证邮箱</td><td><asp:DropDownList ID="emailverify" runat="server" /></td></tr>
<tr><td>注册需要手机号</td><td><asp:DropDownList ID="needmobile" runat="server" /></td></tr>
<tr><td>购物车</td><td><asp:DropDownList ID="gouwuChe" runat="server" /></td></tr>
<tr><td>购物车数量</td><td><input type="text" name="txtshu" value="<%= ASSystem == null ? "" : ASSystem.Guowushu.ToString() %>" /></td></tr>
<tr><td>隐藏标题栏</td><td><asp:DropDownList ID="displayTitle" runat="server" /></td></tr>
<tr><td>推荐人排行</td><td><asp:DropDownList ID="displayInvite_Top" runat="server" /></td></tr>
<tr><td>购物车模式</td><td><asp:DropDownList ID="shoppar" runat="server" /></td></tr>
<tr><td>优惠券到期提醒</td><td><asp:DropDownList ID="coupon" runat="server" /> 提前 <input type="text" id="couponDay" runat="server" /> 天</td></tr>
</table>
<p><asp:Button ID="commit" runat="server" Text="保存" OnClick="commit_Click" /></p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
