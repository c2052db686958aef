<%@ Page Language="C#" Inherits="CloudPublish.Web.MenuServer" %>
