<%@ Page Language="C#" Inherits="CloudPublish.Web.InfoServer" %>
