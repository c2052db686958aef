<%@ Page Language="C#" Inherits="CloudPublish.Web.TaskGroupServer" %>
