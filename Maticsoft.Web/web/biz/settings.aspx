<%@ Page Language="C#" Inherits="Maticsoft.Web.biz.settings" %>
<%@ Register TagPrefix="uc" TagName="bizhead" Src="~/UserControls/bizhead.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<uc:bizhead ID="bizhead1" runat="server" />
<form id="form1" runat="server">
<h2>商户资料</h2>
<p>用户名 <input type="text" id="partnercreateusername" runat="server" /></p>
<p>新密码 <input type="password" id="settingspassword" runat="server" /> (不修改请留空)</p>
<p>确认密码 <input type="password" id="settingspasswordconfirm" runat="server" /></p>
<asp:HiddenField ID="hfPwd" runat="server" />
<p>商户名称 <input type="text" id="partnercreatetitle" runat="server" /></p>
<p>网站地址 <input type="text" id="partnercreatehomepage" runat="server" /></p>
<p>联系人 <input type="text" id="partnercreatecontact" runat="server" /></p>
<p>地址 <input type="text" id="partnercreateaddress" runat="server" /></p>
<p>联系电话 <input type="text" id="partnercreatephone" runat="server" /></p>
<p>手机号码 <input type="text" id="partnercreatemobile" runat="server" /></p>
<p>位置信息 <textarea id="partnercreatelocation" runat="server" class="xheditor"></textarea></p>
<p>其他信息 <textarea id="partnercreateother" runat="server" class="xheditor"></textarea></p>
<p>开户行 <input type="text" id="partnercreatebankname" runat="server" /></p>
<p>开户名 <input type="text" id="partnercreatebankuser" runat="server" /></p>
<p>银行账户 <input type="text" id="partnercreatebankno" runat="server" /></p>
<p><input type="submit" id="partnersubmit" runat="server" value="保存" onserverclick="submit_ServerClick" /></p>
</form>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</body>
</html>
