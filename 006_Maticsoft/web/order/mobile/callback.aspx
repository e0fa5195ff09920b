<%@ Page Language="C#" Inherits="Maticsoft.Web.order.mobile.callback" AutoEventWireup="true" %>
<form id="form1" runat="server"></form>
