<%@ Page Language="C#" Inherits="CloudPublish.Web.UserRegister" %>
