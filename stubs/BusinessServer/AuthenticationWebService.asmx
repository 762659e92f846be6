<%@ WebService Language="C#" Class="Talrevan.Stubs.BusinessServer.AuthenticationWebService" %>
