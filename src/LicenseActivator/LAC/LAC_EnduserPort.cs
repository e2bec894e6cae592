namespace LicenseActivator.LAC {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://license.x-formation.com/soap/type/enduser/version/2", ConfigurationName="LAC.LAC_EnduserPort")]
    public interface LAC_EnduserPort {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://license.x-formation.com/soap/type/enduser/version/2#CreateLicenseRequest", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded, SupportFaults=true)]
        LicenseActivator.LAC.Soap_Response CreateLicenseRequest(string activationKey, string hostid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://license.x-formation.com/soap/type/enduser/version/2#GetLicense", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded, SupportFaults=true)]
        LicenseActivator.LAC.Soap_Response GetLicense(string activationKey, string hostid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://license.x-formation.com/soap/type/enduser/version/2#LicenseRemovalRequested", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded, SupportFaults=true)]
        LicenseActivator.LAC.Soap_Response LicenseRemovalRequested(string activationKey, string hostid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://license.x-formation.com/soap/type/enduser/version/2#LicenseRemovalConfirm", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded, SupportFaults=true)]
        LicenseActivator.LAC.Soap_Response LicenseRemovalConfirm(string activationKey, string hostid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://license.x-formation.com/soap/type/enduser/version/2#DeactivateLicense", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded, SupportFaults=true)]
        LicenseActivator.LAC.Soap_Response DeactivateLicense(string activationKey, string hostid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://license.x-formation.com/soap/type/enduser/version/2#SendActivationKeysByEmail", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded, SupportFaults=true)]
        LicenseActivator.LAC.Soap_Response SendActivationKeysByEmail(string email);
    }
    
}
