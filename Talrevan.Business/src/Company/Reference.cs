/*
 * Client-side SOAP proxy for a service that manages company records and their lookup and
 * customization tables. Every operation follows one path: the arguments are boxed into an object
 * array, SoapHttpClientProtocol.Invoke sends them as a document-literal wrapped request to Url
 * with AuthenticationHeaderValue attached as a SOAP header, and the reply comes back as an object
 * array. Slot 0 of that array holds the return value and later slots hold ref parameters, which
 * the methods cast to DataSet, CustomizeData, CompanyData, bool or int. Each operation also has a
 * Begin/End pair over the same request, where the End method performs the cast.
 */
namespace Talrevan.Business.Company {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    using System.Data;
    using Talrevan.Business.Application.Entities;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CompanyWebServiceSoap", Namespace="http://Talrevan/Business/WebServices/CompanyWebService/")]
    public partial class CompanyWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Attached as a SOAP header to every operation below, because each one names this field in
        /// its SoapHeaderAttribute; it must hold this namespace's AuthenticationHeader, not the one
        /// declared for the communication proxy.
        /// </summary>
        public AuthenticationHeader AuthenticationHeaderValue;
        
        public CompanyWebService() {
            // Default endpoint on the local machine; set Url to the real service address before
            // the first call.
            this.Url = "http://localhost:9009/CompanyWebService.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CompanyWebService/DeleteCompanyById", RequestNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        public void DeleteCompanyById(System.Guid companyId) {
            // The Guid is serialized in its standard string form. Nothing is returned, so success
            // is only visible as the absence of an exception from Invoke.
            this.Invoke("DeleteCompanyById", new object[] {
                        companyId});
        }
        
        /// <summary>
        /// Starts the delete without blocking; pass the returned IAsyncResult to
        /// EndDeleteCompanyById to complete it and to surface any fault.
        /// </summary>
        public System.IAsyncResult BeginDeleteCompanyById(System.Guid companyId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteCompanyById", new object[] {
                        companyId}, callback, asyncState);
        }
        
        public void EndDeleteCompanyById(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CompanyWebService/GetLookUp", RequestNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        public System.Data.DataSet GetLookUp(string tableName) {
            // tableName is passed through as a string; the proxy does not restrict which table
            // names are accepted.
            object[] results = this.Invoke("GetLookUp", new object[] {
                        tableName});
            // The service's DataSet is rebuilt from the response XML and returned as a new object.
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginGetLookUp(string tableName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetLookUp", new object[] {
                        tableName}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BeginGetLookUp; it blocks until the reply arrives and
        /// then casts slot 0 exactly as GetLookUp does.
        /// </summary>
        public System.Data.DataSet EndGetLookUp(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CompanyWebService/CheckUrl", RequestNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        public bool CheckUrl(string url) {
            // Sends only the url string; the check itself takes place in the service, and this
            // proxy adds no validation of its own.
            object[] results = this.Invoke("CheckUrl", new object[] {
                        url});
            // Unboxes the reply value as bool; slot 0 must hold a boxed bool for this cast to
            // succeed.
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginCheckUrl(string url, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CheckUrl", new object[] {
                        url}, callback, asyncState);
        }
        
        public bool EndCheckUrl(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CompanyWebService/SaveLookUp", RequestNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        public System.Data.DataSet SaveLookUp(System.Data.DataSet data) {
            // The whole DataSet, schema included, is serialized into the request.
            object[] results = this.Invoke("SaveLookUp", new object[] {
                        data});
            // The result comes from the response message rather than from the argument, so callers
            // that need the service's view of the saved data should keep the returned DataSet.
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginSaveLookUp(System.Data.DataSet data, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SaveLookUp", new object[] {
                        data}, callback, asyncState);
        }
        
        public System.Data.DataSet EndSaveLookUp(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CompanyWebService/GetCustomize", RequestNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        public CustomizeData GetCustomize(string tableName) {
            // Same request shape as GetLookUp, but the reply is deserialized into the
            // CustomizeData entity type instead of a generic DataSet.
            object[] results = this.Invoke("GetCustomize", new object[] {
                        tableName});
            return ((CustomizeData)(results[0]));
        }
        
        public System.IAsyncResult BeginGetCustomize(string tableName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCustomize", new object[] {
                        tableName}, callback, asyncState);
        }
        
        public CustomizeData EndGetCustomize(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CustomizeData)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CompanyWebService/Update", RequestNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        public void Update(CompanyData data) {
            // Sends the full CompanyData object; no value is read back, so only an exception
            // signals that the update failed.
            this.Invoke("Update", new object[] {
                        data});
        }
        
        public System.IAsyncResult BeginUpdate(CompanyData data, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Update", new object[] {
                        data}, callback, asyncState);
        }
        
        public void EndUpdate(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CompanyWebService/Merge", RequestNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        public int Merge(CompanyData data) {
            // Sends the same CompanyData shape as Update but expects a result value in reply.
            object[] results = this.Invoke("Merge", new object[] {
                        data});
            // The int is unboxed from slot 0 of the reply.
            return ((int)(results[0]));
        }
        
        public System.IAsyncResult BeginMerge(CompanyData data, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Merge", new object[] {
                        data}, callback, asyncState);
        }
        
        public int EndMerge(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CompanyWebService/GetCompanys", RequestNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        public CompanyData GetCompanys(string Keyword, string StartDate, string EndDate, string Category, string Province, string City, string FromWeb, int pageSize, int currentPageIndex, ref int recordCounter) {
            // The dates and other filters are all sent as strings, so the client does no parsing
            // or validation and their format must match what the service reads. recordCounter is a
            // ref parameter, so its current value is sent and a new one comes back.
            object[] results = this.Invoke("GetCompanys", new object[] {
                        Keyword,
                        StartDate,
                        EndDate,
                        Category,
                        Province,
                        City,
                        FromWeb,
                        pageSize,
                        currentPageIndex,
                        recordCounter});
            // Invoke places ref values after the return value, so slot 1 holds the updated
            // counter. For example, if the caller passes 0 and the reply carries 57, recordCounter
            // is 57 after the call returns.
            recordCounter = ((int)(results[1]));
            return ((CompanyData)(results[0]));
        }
        
        /// <summary>
        /// The asynchronous form takes recordCounter by value, because the Begin call cannot write
        /// back into the caller's variable; the updated value is delivered through EndGetCompanys.
        /// </summary>
        public System.IAsyncResult BeginGetCompanys(string Keyword, string StartDate, string EndDate, string Category, string Province, string City, string FromWeb, int pageSize, int currentPageIndex, int recordCounter, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCompanys", new object[] {
                        Keyword,
                        StartDate,
                        EndDate,
                        Category,
                        Province,
                        City,
                        FromWeb,
                        pageSize,
                        currentPageIndex,
                        recordCounter}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the same two reply slots as GetCompanys, with the counter coming back through
        /// the out parameter instead of a ref parameter.
        /// </summary>
        public CompanyData EndGetCompanys(System.IAsyncResult asyncResult, out int recordCounter) {
            object[] results = this.EndInvoke(asyncResult);
            recordCounter = ((int)(results[1]));
            return ((CompanyData)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CompanyWebService/GetAllCompany", RequestNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        public CompanyData GetAllCompany(string Keyword, string StartDate, string EndDate, string Category, string Province, string City, string FromWeb) {
            // Takes the same filter strings as GetCompanys but no paging arguments and no counter,
            // so the reply has only slot 0.
            object[] results = this.Invoke("GetAllCompany", new object[] {
                        Keyword,
                        StartDate,
                        EndDate,
                        Category,
                        Province,
                        City,
                        FromWeb});
            return ((CompanyData)(results[0]));
        }
        
        public System.IAsyncResult BeginGetAllCompany(string Keyword, string StartDate, string EndDate, string Category, string Province, string City, string FromWeb, System.AsyncCallback callback, object asyncState) {
            // The filters must be given in the same order as in GetAllCompany, because they are
            // matched by position.
            return this.BeginInvoke("GetAllCompany", new object[] {
                        Keyword,
                        StartDate,
                        EndDate,
                        Category,
                        Province,
                        City,
                        FromWeb}, callback, asyncState);
        }
        
        public CompanyData EndGetAllCompany(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CompanyData)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CompanyWebService/GetCompanyById", RequestNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        public CompanyData GetCompanyById(System.Guid companyId) {
            // Takes only the Guid; the entity comes back in slot 0 as a CompanyData.
            object[] results = this.Invoke("GetCompanyById", new object[] {
                        companyId});
            return ((CompanyData)(results[0]));
        }
        
        public System.IAsyncResult BeginGetCompanyById(System.Guid companyId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCompanyById", new object[] {
                        companyId}, callback, asyncState);
        }
        
        public CompanyData EndGetCompanyById(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CompanyData)(results[0]));
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Talrevan/Business/WebServices/CompanyWebService/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://Talrevan/Business/WebServices/CompanyWebService/", IsNullable=false)]
    public partial class AuthenticationHeader : System.Web.Services.Protocols.SoapHeader {
        
        /// <summary>
        /// A separate type from the AuthenticationHeader in the communication namespace even though
        /// the fields match, so one header object cannot be assigned to both proxies; the
        /// credentials must be copied into a second instance.
        /// </summary>
        public string AuthenticationName;
        
        public string AuthenticationPassword;
        
        public string AuthenticationOrganizationCode;
        
        /// <summary>
        /// Like the other three fields, this one is omitted from the header when null.
        /// </summary>
        public string AuthenticationTicket;
    }
}
