<%@ Page Language="C#" Inherits="Maticsoft.Web.upload" %>
