<%@ Page Language="C#" Inherits="CloudPublish.Web.UserSpendServer" %>
