/*
 * Client proxy that sends the authentication service's SOAP calls over HTTP, with each operation
 * offered as a blocking method and as a Begin/End pair that starts and finishes the same call
 * asynchronously. Every operation passes its arguments as an object array to the base protocol's
 * Invoke, BeginInvoke or EndInvoke under the operation's method name, then casts the first
 * returned element to the result type. The endpoint URL is fixed once in the constructor. Whatever
 * AuthenticationHeader is assigned to AuthenticationHeaderValue is attached as the SOAP header of
 * each call, so callers set the name, password, organization code or ticket strings on that field
 * before invoking.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Web.Services;
using System.Web.Services.Protocols;

using Talrevan.Business.Application.Entities;
using Talrevan.Business.Application.Services;
using Talrevan.Business.Configuration.Entities;

namespace Talrevan.Business.Authentication
{

	
	/// <remarks/>
	[System.Web.Services.WebServiceBindingAttribute(Name="AuthenticationWebServiceSoap", Namespace="http://Talrevan/Business/WebServices/AuthenticationWebService/")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class AuthenticationWebService: System.Web.Services.Protocols.SoapHttpClientProtocol, IAuthenticationService {
        
		/// <remarks/>
		public AuthenticationHeader AuthenticationHeaderValue;
        
		/// <remarks/>
		public AuthenticationWebService() 
		{
            // The endpoint is read from appSettings under this key, so adding the key to the
            // config points the proxy at another server without rebuilding.
            string urlSetting
                = System.Configuration.ConfigurationSettings.AppSettings["Business.Authentication.AuthenticationWebService"];
			
			// A key that is present but empty is not null and is used as the URL as it stands;
			// only a missing key falls back to the built-in local address.
			if (urlSetting != null)
			{
				this.Url = urlSetting;
			}
			else
			{
				this.Url = "http://localhost:9009/AuthenticationWebService.asmx";
			}
		}
        
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/AuthenticationWebService/GetAuthenticationDataByName",
			 RequestNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", 
			 Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
		
		[System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
		public AuthenticationData GetAuthenticationDataByName(string userName, string organizationCode) {
			// Invoke finds the method by this name, so the string must match the C# method that
			// carries the SoapDocumentMethod attribute. A fault reply from the server surfaces
			// here as a SoapException instead of a returned value.
			object[] results = this.Invoke("GetAuthenticationDataByName", new object[] {
																							userName,
																							organizationCode});
			// The response carries a single value, the deserialized AuthenticationData, at index
			// zero.
			return ((AuthenticationData)(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginGetAuthenticationDataByName(string userName, string organizationCode, System.AsyncCallback callback, object asyncState) {
			// Starts the same request without blocking. The returned IAsyncResult must later be
			// passed to EndGetAuthenticationDataByName to get the data or the error, and the
			// callback, if given, runs when the response arrives.
			return this.BeginInvoke("GetAuthenticationDataByName", new object[] {
																					userName,
																					organizationCode}, callback, asyncState);
		}
		
		/// <remarks/>
		public AuthenticationData EndGetAuthenticationDataByName(System.IAsyncResult asyncResult) {
			// EndInvoke waits for the call to finish if it has not already, rethrows any error
			// from it, and then yields the same results array as the blocking form.
			object[] results = this.EndInvoke(asyncResult);
			return ((AuthenticationData)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/AuthenticationWebService/AuthenticateUser",
			RequestNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", 
			ResponseNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", 
			Use=System.Web.Services.Description.SoapBindingUse.Literal, 
			ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
		[System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
		public AuthenticationData AuthenticateUser(string userName, string password, string organizationCode) {
			// The arguments are sent in this order: name, password, organization code. The array
			// order must follow the method's parameter list, because the proxy serializes the
			// arguments by position.
			object[] results = this.Invoke("AuthenticateUser", new object[] {
																				userName,
																				password,
																				organizationCode});
			return ((AuthenticationData)(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginAuthenticateUser(string userName, string password, string organizationCode,
            System.AsyncCallback callback, object asyncState) {
			// This is the asynchronous form of AuthenticateUser; the password travels in the
			// request body just as it does in the blocking call.
			return this.BeginInvoke("AuthenticateUser", new object[] {
																			userName,
																			password,
																			organizationCode}, callback, asyncState);
		}
		
		/// <remarks/>
		public AuthenticationData EndAuthenticateUser(System.IAsyncResult asyncResult) {
			// Completes a call begun by BeginAuthenticateUser and returns the same
			// AuthenticationData the blocking call would.
			object[] results = this.EndInvoke(asyncResult);
			return ((AuthenticationData)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/AuthenticationWebService/ChangePassword",
			 RequestNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", 
			 ResponseNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", 
			 Use=System.Web.Services.Description.SoapBindingUse.Literal, 
			 ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
		[System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
		public bool ChangePassword(string password) {
			// Only the new password is in the body. The only other caller data this request
			// carries is the header held in AuthenticationHeaderValue.
			object[] results = this.Invoke("ChangePassword", new object[] {
																				password});
			// The server's boolean answer is unboxed from index zero.
			return ((bool)(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginChangePassword(string password, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("ChangePassword", new object[] {
																		password}, callback, asyncState);
		}
		
		/// <remarks/>
		public bool EndChangePassword(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((bool)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/AuthenticationWebService/GetActivateStatus",
			 RequestNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", 
			 ResponseNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", 
			 Use=System.Web.Services.Description.SoapBindingUse.Literal,
			 ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
		[System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
		public bool GetActivateStatus(string userName) {
			// Sends a user name alone and returns the service's boolean answer for it.
			object[] results = this.Invoke("GetActivateStatus", new object[] {
																				  userName});
			return ((bool)(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginGetActivateStatus(string userName, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("GetActivateStatus", new object[] {
																		  userName}, callback, asyncState);
		}
		
		/// <remarks/>
		public bool EndGetActivateStatus(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((bool)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/AuthenticationWebService/Activate",
			 RequestNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", 
			 ResponseNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", 
			 Use=System.Web.Services.Description.SoapBindingUse.Literal, 
			 ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
		[System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
		public void Activate(string userName, string newPassword, string activateCode) {
			// No result is read because the operation returns nothing, but an error reply still
			// throws out of Invoke.
			this.Invoke("Activate", new object[] {
													 userName,
													 newPassword,
													 activateCode});
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginActivate(string userName, string newPassword, string activateCode, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("Activate", new object[] {
																 userName,
																 newPassword,
																 activateCode}, callback, asyncState);
		}
		
		/// <remarks/>
		public void EndActivate(System.IAsyncResult asyncResult) {
			// Called only to complete the request and surface any error; there is no value to
			// return.
			this.EndInvoke(asyncResult);
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/AuthenticationWebService/UpdateSignInCounter",
			 RequestNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", 
			 ResponseNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", 
			 Use=System.Web.Services.Description.SoapBindingUse.Literal, 
			 ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
		[System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
		public void UpdateSignInCounter() {
			// An empty argument array is sent because the operation takes no parameters, so any
			// identity for it travels only in the SOAP header.
			this.Invoke("UpdateSignInCounter", new object[0]);
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginUpdateSignInCounter(System.AsyncCallback callback, object asyncState) {
			// The asynchronous form sends the same empty argument list.
			return this.BeginInvoke("UpdateSignInCounter", new object[0], callback, asyncState);
		}
		
		/// <remarks/>
		public void EndUpdateSignInCounter(System.IAsyncResult asyncResult) {
			this.EndInvoke(asyncResult);
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/AuthenticationWebService/GetCompanyByUrl",
			 RequestNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", 
			 ResponseNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", 
			 Use=System.Web.Services.Description.SoapBindingUse.Literal, 
			 ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
		[System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
		public CompanyData GetCompanyByUrl(string url) {
			// Sends a URL string and casts the reply to CompanyData.
			object[] results = this.Invoke("GetCompanyByUrl", new object[] {
																				url});
			return ((CompanyData)(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginGetCompanyByUrl(string url, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("GetCompanyByUrl", new object[] {
																		url}, callback, asyncState);
		}
		
		/// <remarks/>
		public CompanyData EndGetCompanyByUrl(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((CompanyData)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/AuthenticationWebService/GetIndustrys",
			 RequestNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", 
			 ResponseNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", 
			 Use=System.Web.Services.Description.SoapBindingUse.Literal, 
			 ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
		[System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
		public IndustryData GetIndustrys(string parentId, int depth) {
			// parentId and depth go out in that order as separate bare parameters, with depth
			// boxed as an int in the object array.
			object[] results = this.Invoke("GetIndustrys", new object[] {
																			parentId,
																			depth});
			return ((IndustryData)(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginGetIndustrys(string parentId, int depth, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("GetIndustrys", new object[] {
																	 parentId,
																	 depth}, callback, asyncState);
		}
		
		/// <remarks/>
		public IndustryData EndGetIndustrys(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((IndustryData)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/AuthenticationWebService/GetCompanys",
			 RequestNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", 
			 ResponseNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", 
			 Use=System.Web.Services.Description.SoapBindingUse.Literal, 
			 ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
		[System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
		public CompanyData GetCompanys(string queryString, ref int recordCount) {
			// recordCount is sent with its current value and, because it is a ref parameter, also
			// comes back in the response.
			object[] results = this.Invoke("GetCompanys", new object[] {
																			queryString,
																			recordCount});
			// Ref and out values follow the return value in the results array, so index one holds
			// the updated count. It is assigned before returning so the caller receives the count
			// together with the data.
			recordCount = ((int)(results[1]));
			return ((CompanyData)(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginGetCompanys(string queryString, int recordCount, System.AsyncCallback callback, object asyncState) {
			// The asynchronous form takes recordCount by value, since the updated count is known
			// only once the call completes; EndGetCompanys hands it back.
			return this.BeginInvoke("GetCompanys", new object[] {
																	queryString,
																	recordCount}, callback, asyncState);
		}
		
		/// <remarks/>
		public CompanyData EndGetCompanys(System.IAsyncResult asyncResult, out int recordCount) {
			object[] results = this.EndInvoke(asyncResult);
			// The layout matches the blocking form: index one holds the count, which is returned
			// through the out parameter.
			recordCount = ((int)(results[1]));
			return ((CompanyData)(results[0]));
		}
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", IsNullable=false)]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Talrevan/Business/WebServices/AuthenticationWebService/")]
	public class AuthenticationHeader: System.Web.Services.Protocols.SoapHeader {
        
		/// <remarks/>
		public string AuthenticationName;
        
		/// <remarks/>
		public string AuthenticationPassword;
        
		/// <remarks/>
		public string AuthenticationOrganizationCode;
        
		/// <remarks/>
		public string AuthenticationTicket;
	}
}
