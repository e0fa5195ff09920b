<%@ Page Language="C#" Inherits="WebPage_DiaoCha_Wenti_Bianji" %>
