using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace RalteDor.IclWebCommServiceRef {
    [DataContract(Name = "CloudAcctRegistryEnums", Namespace = "http://schemas.datacontract.org/2004/07/SelsaVel.CloudStorage.CloudAccountRegistry.Enums")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum CloudAcctRegistryEnums {

        [EnumMember]
        AmazonAccessKey,
        
        [EnumMember]
        AmazonSecretAccessKey,
        
        [EnumMember]
        AmazonUserToken,
        
        [EnumMember]
        AzureAccessKey,
        
        [EnumMember]
        AzureSecretAccessKey,
        
        [EnumMember]
        AzureAccountName,
    }
}
