<%@ Page Language="C#" Inherits="CloudPublish.Web.WithdrawServer" %>
