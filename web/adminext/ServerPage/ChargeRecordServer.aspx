<%@ Page Language="C#" Inherits="CloudPublish.Web.ChargeRecordServer" %>
