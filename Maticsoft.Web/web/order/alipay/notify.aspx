<%@ Page Language="C#" Inherits="Maticsoft.Web.order.alipay.notify" %>
<form id="form1" runat="server"></form>
