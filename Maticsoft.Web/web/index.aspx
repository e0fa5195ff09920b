<%@ Page Language="C#" Inherits="Maticsoft.Web.Index" %><%= output() %>
