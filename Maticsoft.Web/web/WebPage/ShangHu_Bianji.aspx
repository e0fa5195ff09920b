<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.ShangHu_Bianji" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="ShangHu" Src="~/WebPage/UserControls/ShangHu.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:ShangHu ID="ShangHu1" runat="server" />
<h3 id="H3_1" runat="server">编辑商户</h3>
<input type="hidden" id="Hidden1" runat="server" /><input type="hidden" id="hdPwd" runat="server" />
<input type="hidden" id="hdUID" runat="server" /><input type="hidden" id="hdHead" runat="server" />
<div class="field"><label>城市</label><asp:Literal ID="Literal1" runat="server" /> <label>分类</label><asp:Literal ID="Literal2" runat="server" /></div>
<!-- #include file="ShangHu_form.inc" -->
<div class="field"><label>商户图片</label><asp:FileUpload ID="FileUpload1" runat="server" /> <span id="ImageSet" runat="server"></span></div>
<div class="field"><label>商户图片1</label><asp:FileUpload ID="FileUpload2" runat="server" /> <span id="lblImg1" runat="server"></span><asp:HiddenField ID="hfimg1" runat="server" /></div>
<div class="field"><label>商户图片2</label><asp:FileUpload ID="FileUpload3" runat="server" /> <span id="lblImg2" runat="server"></span><asp:HiddenField ID="hfimg2" runat="server" /></div>
<div class="act"><input type="submit" id="submit" runat="server" value="保存" onserverclick="submit_ServerClick" /></div>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
