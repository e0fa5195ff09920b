<%@ Page Language="C#" Inherits="Maticsoft.Web.account.settings" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="MyWebside" Src="~/UserControls/MyWebside.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockcredit" Src="~/UserControls/blockcredit.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockcredittip" Src="~/UserControls/blockcredittip.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<uc:MyWebside ID="MyWebside1" runat="server" />
<form id="form1" runat="server" enctype="multipart/form-data">
<h2>账户设置</h2>
<p>账户余额 <%= strCurrency %><%= strMoney %></p>
<p>Email <input type="text" id="emails" runat="server" readonly="readonly" /></p>
<p>用户名 <input type="text" id="username" runat="server" readonly="readonly" /></p>
<p>头像 <img id="avatar" runat="server" alt="" /> <input type="file" id="upload_image" runat="server" /></p>
<p>新密码 <input type="password" id="password" runat="server" /> (不修改请留空)</p>
<p>确认密码 <input type="password" id="passwordconfirm" runat="server" /></p>
<p>真实姓名 <input type="text" id="realname" runat="server" /></p>
<p>性别 <select id="gender" runat="server"><option value="M">男</option><option value="F">女</option></select></p>
<p>手机号码 <input type="text" id="mobile" runat="server" /></p>
<p>QQ <input type="text" id="qq" runat="server" /></p>
<p>所在城市 <select id="city" runat="server"></select></p>
<p>地址 <input type="text" id="address" runat="server" /></p>
<p>邮编 <input type="text" id="zipcode" runat="server" /></p>
<asp:HiddenField ID="hfManger" runat="server" />
<asp:HiddenField ID="hID" runat="server" />
<asp:HiddenField ID="hPwd" runat="server" />
<p><input type="submit" id="submit" runat="server" value="保存" onserverclick="submit_ServerClick" /></p>
</form>
<uc:blockcredit ID="blockcredit1" runat="server" />
<uc:blockcredittip ID="blockcredittip1" runat="server" />
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</body>
</html>
