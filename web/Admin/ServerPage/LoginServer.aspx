<%@ Page Language="C#" Inherits="CloudPublish.Web.AdminLoginServer" %>
