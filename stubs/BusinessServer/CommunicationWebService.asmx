<%@ WebService Language="C#" Class="Talrevan.Stubs.BusinessServer.CommunicationWebService" %>
