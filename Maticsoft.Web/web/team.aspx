<%@ Page Language="C#" Inherits="Maticsoft.Web.Team" %><%= output %>
