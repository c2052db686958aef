<%@ Page Language="C#" Inherits="CloudPublish.Web.ElementBindServer" %>
