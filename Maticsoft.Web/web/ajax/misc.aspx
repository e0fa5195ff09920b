<%@ Page Language="C#" Inherits="Maticsoft.Web.ajax.misc" %>
