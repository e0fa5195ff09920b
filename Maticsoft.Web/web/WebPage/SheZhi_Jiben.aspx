<%@ Page Language="C#" Inherits="WebPage_SheZhi_Jiben" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="SheZhi" Src="~/WebPage/UserControls/SheZhi.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:SheZhi ID="SheZhi1" runat="server" />
<h2>基本设置</h2>
<p>网站名称 <input type="text" id="sitename" runat="server" /></p>
<p>网站标题 <input type="text" id="sitetitle" runat="server" /></p>
<p>网站简称 <input type="text" id="abbreviation" runat="server" /></p>
<p>优惠券名称 <input type="text" id="couponname" runat="server" /></p>
<p>货币符号 <input type="text" id="currency" runat="server" /> 货币单位 <input type="text" id="currencyname" runat="server" /></p>
<p>邀请返利 <input type="text" id="invitecredit" runat="server" /></p>
<p>侧栏团购数 <input type="text" id="sideteam" runat="server" /></p>
<p>多团购 <asp:DropDownList ID="ddlmore" runat="server" /></p>
<p>首页显示
  <label><input type="radio" name="more" value="0" <%= check1 %> />单团购</label>
  <label><input type="radio" name="more" value="1" <%= check2 %> />多团购</label>
  <label><input type="radio" name="more" value="2" <%= check21 %> />多团购(分类)</label></p>
<p>商户功能
  <label><input type="radio" name="shanhu" value="0" <%= check3 %> />关闭</label>
  <label><input type="radio" name="shanhu" value="1" <%= check4 %> />开启</label></p>
<p>成团条件(人数) <input type="text" id="conduser" runat="server" /> 商户下载 <input type="text" id="partnerdown" runat="server" /></p>
<p>头部LOGO <asp:FileUpload ID="headlogo" runat="server" /><input type="hidden" id="headlogodef" runat="server" /></p>
<p>底部LOGO <asp:FileUpload ID="footlogo" runat="server" /><input type="hidden" id="footlogodef" runat="server" /></p>
<p>打印LOGO <asp:FileUpload ID="printlogo" runat="server" /><input type="hidden" id="printlogodef" runat="server" /></p>
<p>邮件LOGO <asp:FileUpload ID="emaillogo" runat="server" /><input type="hidden" id="emaillogodef" runat="server" /></p>
<p>客服QQ <input type="text" id="kefuqq" runat="server" /> 客服MSN <input type="text" id="kefumsn" runat="server" /></p>
<p>工作时间 <input type="text" id="jobtime" runat="server" /></p>
<p>ICP备案 <input type="text" id="icp" runat="server" /></p>
<p>统计代码 <input type="text" id="statcode" runat="server" /></p>
<p>新浪微博 <input type="text" id="sinajiwai" runat="server" /> 腾讯微博 <input type="text" id="tencentjiwai" runat="server" /></p>
<p>SEO标题 <input type="text" id="title" runat="server" /></p>
<p>SEO关键字 <input type="text" id="keyword" runat="server" /></p>
<p>SEO描述 <input type="text" id="description" runat="server" /></p>
<h3>图片水印</h3>
<p>使用水印 <asp:DropDownList ID="usedrawimg" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
  类型 <asp:DropDownList ID="drawimgType" runat="server"><asp:ListItem Value="0">文字</asp:ListItem><asp:ListItem Value="1">图片</asp:ListItem></asp:DropDownList></p>
<p>水印文字 <input type="text" id="drawimg" runat="server" /> 字体 <asp:DropDownList ID="drawfont" runat="server" />
  字号 <select name="drawsize"><option value="48" <%= strcheck %>>48</option><option value="36" <%= strcheck1 %>>36</option><option value="28" <%= strcheck2 %>>28</option><option value="24" <%= strcheck3 %>>24</option><option value="16" <%= strcheck4 %>>16</option><option value="12" <%= strcheck5 %>>12</option><option value="10" <%= strcheck6 %>>10</option></select></p>
<p>透明度 <input type="text" id="drawalpha" runat="server" /></p>
<p>水印图片 <asp:FileUpload ID="drawmimgurl" runat="server" /><input type="hidden" id="dramimgurl" runat="server" /> <%= strdramimgurl %></p>
<p>水印位置
  <label><input type="radio" name="watermarkstatus" value="LeftTop" <%= strLeftTop %> />左上</label>
  <label><input type="radio" name="watermarkstatus" value="TopMiddle" <%= strTopMiddle %> />上中</label>
  <label><input type="radio" name="watermarkstatus" value="RightTop" <%= strRightTop %> />右上</label>
  <label><input type="radio" name="watermarkstatus" value="Center" <%= strCenter %> />中间</label>
  <label><input type="radio" name="watermarkstatus" value="LeftBottom" <%= strLeftBottom %> />左下</label>
  <label><input type="radio" name="watermarkstatus" value="BottomMiddle" <%= strBottomMiddle %> />下中</label>
  <label><input type="radio" name="watermarkstatus" value="RigthBottom" <%= strRigthBottom %> />右下</label></p>
<p><asp:Button ID="save" runat="server" Text="保存" OnClick="save_Click" /></p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
