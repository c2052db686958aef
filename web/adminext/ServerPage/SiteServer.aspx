<%@ Page Language="C#" Inherits="CloudPublish.Web.SiteServer" %>
