/*
 * Client-side SOAP proxy for three outbound communication actions: sending a fax, placing a phone
 * call and sending an SMS. Each action has a blocking method and a Begin/End pair. All of them
 * route through the SoapHttpClientProtocol base, which serializes the string arguments as a
 * document-literal wrapped request and posts it to Url. The AuthenticationHeaderValue field is
 * shared by every call and is attached to each request as a SOAP header, so callers set it on the
 * instance before invoking any action.
 */
namespace Talrevan.Business.Communication {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CommunicationWebServiceSoap", Namespace="http://Talrevan/Business/WebServices/CommunicationWebService/")]
    public partial class CommunicationWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Read at the moment of each call whose method carries SoapHeaderAttribute naming this
        /// field, and serialized into that request's SOAP header; replacing it between calls
        /// changes the credentials sent on the next one.
        /// </summary>
        public AuthenticationHeader AuthenticationHeaderValue;
        /// <summary>
        /// Starts with a fixed default endpoint on the local machine; a caller aiming at another
        /// host must overwrite Url after construction and before the first call.
        /// </summary>
        public CommunicationWebService() {
            this.Url = "http://localhost:9009/CommunicationWebService.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CommunicationWebService/SendFax", RequestNamespace="http://Talrevan/Business/WebServices/CommunicationWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CommunicationWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        public void SendFax(string receiverFax, string file) {
            // The array is matched by position to the operation's parameters, so receiverFax must
            // stay first; Invoke blocks until the reply arrives and throws a SoapException if the
            // service answers with a fault, and no value is read back.
            this.Invoke("SendFax", new object[] {
                        receiverFax,
                        file});
        }
        
        /// <summary>
        /// Sends the same request without blocking; the returned IAsyncResult must later be handed
        /// to EndSendFax to finish the call and learn whether it failed.
        /// </summary>
        public System.IAsyncResult BeginSendFax(string receiverFax, string file, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SendFax", new object[] {
                        receiverFax,
                        file}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the call started by BeginSendFax completes; any fault or transport error
        /// from that request is thrown here, not from the Begin method.
        /// </summary>
        public void EndSendFax(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CommunicationWebService/PhoneCall", RequestNamespace="http://Talrevan/Business/WebServices/CommunicationWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CommunicationWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        public void PhoneCall(string myPhone, string destinationPhoneNumber) {
            // Same path as SendFax: the caller's own number goes first and the number to dial
            // second, and swapping them would swap their meaning on the service side.
            this.Invoke("PhoneCall", new object[] {
                        myPhone,
                        destinationPhoneNumber});
        }
        
        public System.IAsyncResult BeginPhoneCall(string myPhone, string destinationPhoneNumber, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("PhoneCall", new object[] {
                        myPhone,
                        destinationPhoneNumber}, callback, asyncState);
        }
        
        public void EndPhoneCall(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CommunicationWebService/SendSMS", RequestNamespace="http://Talrevan/Business/WebServices/CommunicationWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CommunicationWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        public void SendSMS(string mobilePhone, string message) {
            // The message text is sent as a plain string element; the proxy neither checks its
            // length nor splits it.
            this.Invoke("SendSMS", new object[] {
                        mobilePhone,
                        message});
        }
        
        public System.IAsyncResult BeginSendSMS(string mobilePhone, string message, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SendSMS", new object[] {
                        mobilePhone,
                        message}, callback, asyncState);
        }
        
        public void EndSendSMS(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Talrevan/Business/WebServices/CommunicationWebService/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://Talrevan/Business/WebServices/CommunicationWebService/", IsNullable=false)]
    public partial class AuthenticationHeader : System.Web.Services.Protocols.SoapHeader {
        
        /// <summary>
        /// Each field becomes a child element of the header in the service namespace, and a field
        /// left null is left out of the serialized header.
        /// </summary>
        public string AuthenticationName;
        
        public string AuthenticationPassword;
        
        public string AuthenticationOrganizationCode;
        
        /// <summary>
        /// Serialized next to the name, password and organization code in the same header; the
        /// proxy never sets any of these fields itself, so the caller decides which of them to
        /// fill.
        /// </summary>
        public string AuthenticationTicket;
    }
}
