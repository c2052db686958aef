<%@ Page Language="C#" Inherits="CloudPublish.Web.BalanceRecordServer" %>
