<%@ Page Language="C#" %>
注册成功!
