<%@ Page Language="C#" Inherits="WebPage_User_Bianji" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="YongHu" Src="~/WebPage/UserControls/YongHu.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:YongHu ID="YongHu11" runat="server" />
<h2>编辑用户 <%= HttpUtility.HtmlEncode(curUser["Username"]) %></h2>
<input type="hidden" id="Hidden1" runat="server" />
<div class="field"><label>Email</label><input type="text" id="email" runat="server" /></div>
<div class="field"><label>用户名</label><input type="text" id="username" runat="server" /></div>
<div class="field"><label>真实姓名</label><input type="text" id="realname" runat="server" /></div>
<div class="field"><label>QQ</label><input type="text" id="qq" runat="server" /></div>
<div class="field"><label>登录密码</label><input type="text" id="password" runat="server" /> <span id="SPAN1" runat="server">不修改请留空</span></div>
<div class="field"><label>邮政编码</label><input type="text" id="zipcode" runat="server" onserverchange="zipcode_ServerChange" /></div>
<div class="field"><label>派送地址</label><input type="text" id="address" runat="server" /></div>
<div class="field"><label>手机号码</label><input type="text" id="mobile" runat="server" /></div>
<div class="field"><label>安全码</label><input type="text" id="secret" runat="server" /></div>
<div class="field"><label>管理员</label><input type="text" id="manager" runat="server" /> Y 为管理员，N 为普通用户 <a class="ajaxlink" href="/ajax/manage.aspx?action=authorization&amp;id=<%= Utils.Helper.GetInt(Request.QueryString["id"], 0) %>">管理权限</a></div>
<div class="act"><input type="submit" id="submit" runat="server" value="保存" onserverclick="submit_ServerClick" /></div>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
