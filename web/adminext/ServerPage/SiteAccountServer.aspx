<%@ Page Language="C#" Inherits="CloudPublish.Web.SiteAccountServer" %>
