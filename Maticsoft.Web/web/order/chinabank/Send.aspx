<%@ Page Language="C#" Inherits="tuan.Web.order.chinabank.Send" %>
<form id="form1" runat="server"></form>
