<%@ Page Language="C#" Inherits="CloudPublish.Web.FamiliarGroupServer" %>
