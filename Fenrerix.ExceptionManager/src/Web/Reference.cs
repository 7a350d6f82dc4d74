namespace Fenrerix.Web {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ExceptionManagementServiceSoap", Namespace="http://errorreports.example/")]
    public partial class ExceptionManagementService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback LogExceptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback VerifyConnectionOperationCompleted;
        
        /// <remarks/>
        public event LogExceptionCompletedEventHandler LogExceptionCompleted;
        
        /// <remarks/>
        public event VerifyConnectionCompletedEventHandler VerifyConnectionCompleted;
        
        /// <remarks/>
        public ExceptionManagementService() {
            this.Url = "http://localhost/ExceptionManagementService/ExceptionLogger.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://errorreports.example/LogException", RequestNamespace="http://errorreports.example/", ResponseNamespace="http://errorreports.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string LogException(string exInfoXml, string projectFolder) {
            object[] results = this.Invoke("LogException", new object[] {
                        exInfoXml,
                        projectFolder});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginLogException(string exInfoXml, string projectFolder, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LogException", new object[] {
                        exInfoXml,
                        projectFolder}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndLogException(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void LogExceptionAsync(string exInfoXml, string projectFolder) {
            this.LogExceptionAsync(exInfoXml, projectFolder, null);
        }
        
        /// <remarks/>
        public void LogExceptionAsync(string exInfoXml, string projectFolder, object userState) {
            if ((this.LogExceptionOperationCompleted == null)) {
                this.LogExceptionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLogExceptionOperationCompleted);
            }
            this.InvokeAsync("LogException", new object[] {
                        exInfoXml,
                        projectFolder}, this.LogExceptionOperationCompleted, userState);
        }
        
        private void OnLogExceptionOperationCompleted(object arg) {
            if ((this.LogExceptionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LogExceptionCompleted(this, new LogExceptionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://errorreports.example/VerifyConnection", RequestNamespace="http://errorreports.example/", ResponseNamespace="http://errorreports.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string VerifyConnection() {
            object[] results = this.Invoke("VerifyConnection", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginVerifyConnection(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("VerifyConnection", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public string EndVerifyConnection(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void VerifyConnectionAsync() {
            this.VerifyConnectionAsync(null);
        }
        
        /// <remarks/>
        public void VerifyConnectionAsync(object userState) {
            if ((this.VerifyConnectionOperationCompleted == null)) {
                this.VerifyConnectionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnVerifyConnectionOperationCompleted);
            }
            this.InvokeAsync("VerifyConnection", new object[0], this.VerifyConnectionOperationCompleted, userState);
        }
        
        private void OnVerifyConnectionOperationCompleted(object arg) {
            if ((this.VerifyConnectionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.VerifyConnectionCompleted(this, new VerifyConnectionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public delegate void LogExceptionCompletedEventHandler(object sender, LogExceptionCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LogExceptionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal LogExceptionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public delegate void VerifyConnectionCompletedEventHandler(object sender, VerifyConnectionCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class VerifyConnectionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal VerifyConnectionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
