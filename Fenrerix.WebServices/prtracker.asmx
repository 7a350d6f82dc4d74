<%@ WebService Language="C#" Class="PrtrackerWebService" %>
