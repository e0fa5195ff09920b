<%@ Page Language="C#" Inherits="Maticsoft.Web.API" %>
