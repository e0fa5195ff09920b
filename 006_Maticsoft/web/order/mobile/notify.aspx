<%@ Page Language="C#" Inherits="Maticsoft.Web.order.mobile.notify" AutoEventWireup="true" %>
<form id="form1" runat="server"></form>
