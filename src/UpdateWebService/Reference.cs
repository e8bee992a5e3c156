namespace CalvaFen.UpdateWebService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SoftUpdateServiceServiceBinding", Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(ParamStruct))]
    public partial class SoftUpdateServiceServiceService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback getVersionInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback getClientVersionInfoOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;

        /// <remarks/>
        public SoftUpdateServiceServiceService() {
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event getVersionInfoCompletedEventHandler getVersionInfoCompleted;
        
        /// <remarks/>
        public event getClientVersionInfoCompletedEventHandler getClientVersionInfoCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:LibSoftwareVersions-SoftUpdateServiceService#getVersionInfo", RequestNamespace="urn:LibSoftwareVersions-SoftUpdateServiceService", ResponseNamespace="urn:LibSoftwareVersions-SoftUpdateServiceService")]
        [return: System.Xml.Serialization.SoapElementAttribute("Result")]
        public TVersionInfo getVersionInfo(string appname) {
            object[] results = this.Invoke("getVersionInfo", new object[] {
                        appname});
            return ((TVersionInfo)(results[0]));
        }
        
        /// <remarks/>
        public void getVersionInfoAsync(string appname) {
            this.getVersionInfoAsync(appname, null);
        }

        /// <remarks/>
        public void getVersionInfoAsync(string appname, object userState) {
            if ((this.getVersionInfoOperationCompleted == null)) {
                this.getVersionInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetVersionInfoOperationCompleted);
            }
            this.InvokeAsync("getVersionInfo", new object[] {
                        appname}, this.getVersionInfoOperationCompleted, userState);
        }
        
        private void OngetVersionInfoOperationCompleted(object arg) {
            if ((this.getVersionInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getVersionInfoCompleted(this, new getVersionInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:LibSoftwareVersions-SoftUpdateServiceService#getClientVersionInfo", RequestNamespace="urn:LibSoftwareVersions-SoftUpdateServiceService", ResponseNamespace="urn:LibSoftwareVersions-SoftUpdateServiceService")]
        [return: System.Xml.Serialization.SoapElementAttribute("Result")]
        public TVersionInfo getClientVersionInfo(string appname, TVersionInfo serverversion) {
            object[] results = this.Invoke("getClientVersionInfo", new object[] {
                        appname,
                        serverversion});
            return ((TVersionInfo)(results[0]));
        }
        
        /// <remarks/>
        public void getClientVersionInfoAsync(string appname, TVersionInfo serverversion) {
            this.getClientVersionInfoAsync(appname, serverversion, null);
        }
        
        /// <remarks/>
        public void getClientVersionInfoAsync(string appname, TVersionInfo serverversion, object userState) {
            if ((this.getClientVersionInfoOperationCompleted == null)) {
                this.getClientVersionInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetClientVersionInfoOperationCompleted);
            }
            this.InvokeAsync("getClientVersionInfo", new object[] {
                        appname,
                        serverversion}, this.getClientVersionInfoOperationCompleted, userState);
        }
        
        private void OngetClientVersionInfoOperationCompleted(object arg) {
            if ((this.getClientVersionInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getClientVersionInfoCompleted(this, new getClientVersionInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:LibSoftwareVersions")]
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TVersionInfo {
        
        private string appnameField;
        
        private TVersionDetails clientField;
        
        private TVersionDetails serverField;
        
        private ParamStruct[] paramsField;
        
        /// <remarks/>
        public string appname {
            get {
                return this.appnameField;
            }
            set {
                this.appnameField = value;
            }
        }
        
        /// <remarks/>
        public TVersionDetails client {
            get {
                return this.clientField;
            }
            set {
                this.clientField = value;
            }
        }
        
        /// <remarks/>
        public TVersionDetails server {
            get {
                return this.serverField;
            }
            set {
                this.serverField = value;
            }
        }
        
        /// <remarks/>
        public ParamStruct[] @params {
            get {
                return this.paramsField;
            }
            set {
                this.paramsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:LibSoftwareVersions")]
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TVersionDetails {
        
        private string versionField;
        
        private string[] filesField;
        
        private ParamStruct[] paramsField;
        
        /// <remarks/>
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        public string[] files {
            get {
                return this.filesField;
            }
            set {
                this.filesField = value;
            }
        }
        
        /// <remarks/>
        public ParamStruct[] @params {
            get {
                return this.paramsField;
            }
            set {
                this.paramsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:LibSoftwareVersions")]
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ParamStruct {
        
        private string paramField;
        
        private string valueField;
        
        /// <remarks/>
        public string param {
            get {
                return this.paramField;
            }
            set {
                this.paramField = value;
            }
        }
        
        /// <remarks/>
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getVersionInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getVersionInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public TVersionInfo Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TVersionInfo)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getClientVersionInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getClientVersionInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public TVersionInfo Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TVersionInfo)(this.results[0]));
            }
        }
    }
}
