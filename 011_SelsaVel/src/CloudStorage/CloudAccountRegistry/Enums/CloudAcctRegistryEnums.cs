/*
 * Names the credential and account entries kept for Amazon and Azure accounts.
 */
using System.Runtime.Serialization;

namespace SelsaVel.CloudStorage.CloudAccountRegistry.Enums
{
    /// <summary>
    /// DataContract with EnumMember lets data-contract serialization write each member by its name
    /// under this contract name.
    /// </summary>
    [DataContract(Name = "CloudAcctRegistryEnums")]
    public enum CloudAcctRegistryEnums
    {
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
        AzureAccountName
    }
}
