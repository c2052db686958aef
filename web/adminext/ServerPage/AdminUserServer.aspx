<%@ Page Language="C#" Inherits="CloudPublish.Web.AdminUserServer" %>
