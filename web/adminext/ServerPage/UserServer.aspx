<%@ Page Language="C#" Inherits="CloudPublish.Web.UserServer" %>
