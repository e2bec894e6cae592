namespace LicenseActivator.LAC {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Xml.Schema;
    using System.ComponentModel;
    using System.ServiceModel;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://license.x-formation.com/soap/type/enduser/version/2")]
    public partial class Soap_Response : object, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Nullable<int> result_codeField;
        
        private string result_stringField;
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public System.Nullable<int> result_code {
            get {
                return this.result_codeField;
            }
            set {
                this.result_codeField = value;
                this.RaisePropertyChanged("result_code");
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string result_string {
            get {
                return this.result_stringField;
            }
            set {
                this.result_stringField = value;
                this.RaisePropertyChanged("result_string");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class LAC_EnduserPortClient : System.ServiceModel.ClientBase<LAC_EnduserPort>, LAC_EnduserPort {
        
        public LAC_EnduserPortClient() {
        }
        
        public LAC_EnduserPortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LAC_EnduserPortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LAC_EnduserPortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LAC_EnduserPortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        public Soap_Response CreateLicenseRequest(string activationKey, string hostid) {
            return base.Channel.CreateLicenseRequest(activationKey, hostid);
        }
        public Soap_Response GetLicense(string activationKey, string hostid) {
            return base.Channel.GetLicense(activationKey, hostid);
        }
        
        public Soap_Response LicenseRemovalRequested(string activationKey, string hostid) {
            return base.Channel.LicenseRemovalRequested(activationKey, hostid);
        }
        
        public Soap_Response LicenseRemovalConfirm(string activationKey, string hostid) {
            return base.Channel.LicenseRemovalConfirm(activationKey, hostid);
        }
        
        public Soap_Response DeactivateLicense(string activationKey, string hostid) {
            return base.Channel.DeactivateLicense(activationKey, hostid);
        }
        
        public Soap_Response SendActivationKeysByEmail(string email) {
            return base.Channel.SendActivationKeysByEmail(email);
        }
    }
}
