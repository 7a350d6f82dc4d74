<%@ WebService Language="C#" Class="ExceptionManagementService" %>
