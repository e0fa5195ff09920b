<%@ Page Language="C#" Inherits="tuan.Web.order.tenpay.retunUrl" %>
<form id="form1" runat="server"></form>
