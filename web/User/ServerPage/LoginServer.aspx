<%@ Page Language="C#" Inherits="CloudPublish.Web.UserLoginServer" %>
