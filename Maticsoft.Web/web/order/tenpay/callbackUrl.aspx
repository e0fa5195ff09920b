<%@ Page Language="C#" Inherits="tuan.Web.order.tenpay.calbackUrl" %>
<form id="form1" runat="server"></form>
