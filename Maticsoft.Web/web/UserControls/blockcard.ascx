<%@ Control Language="C#" Inherits="Maticsoft.Web.UserControls.blockcard" %>
<div class="sbox" id="blockcard"><h3>使用代金券</h3>
<p>本单最多可用 <%= system["Currency"] %><%= team["Card"] %> 代金券</p>
<p><input type="hidden" name="order_id" value="<%= order["Id"] %>" />
代金券号码 <input type="text" name="cardcode" /> <input type="submit" name="submit" value="确认使用" /></p></div>
