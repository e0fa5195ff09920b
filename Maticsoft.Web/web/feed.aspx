<%@ Page Language="C#" Inherits="Maticsoft.Web.feed" %>
