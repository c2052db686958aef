<%@ Page Language="C#" Inherits="CloudPublish.Web.EmployServer" %>
