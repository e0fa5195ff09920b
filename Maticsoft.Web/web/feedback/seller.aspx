<%@ Page Language="C#" Inherits="Maticsoft.Web.feedback.seller" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="feedback">
  <h2>商务合作</h2>
  <p>希望在这里组织团购？请留下您的联系方式和团购信息，我们会尽快与您联系。</p>
  <asp:HiddenField ID="hfUID" runat="server" />
  <asp:HiddenField ID="hfCityID" runat="server" />
  <p>您的称呼 <input type="text" id="feedbackfullname" runat="server" /></p>
  <p>联系方式（邮箱/电话） <input type="text" id="feedbackemailaddress" runat="server" /></p>
  <p>团购信息<br /><textarea id="feedbacksuggest" runat="server" rows="6" cols="60"></textarea></p>
  <p><input type="submit" id="feedbacksubmit" runat="server" value="提交" onserverclick="submit_ServerClick" /></p>
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
