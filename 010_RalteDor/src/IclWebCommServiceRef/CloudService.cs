using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace RalteDor.IclWebCommServiceRef
{
    [DataContract(Name = "CloudService", Namespace = "http://schemas.datacontract.org/2004/07/WcfRalteDorWebCommService")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum CloudService
    {

        [EnumMember]
        AmazonS3,

        [EnumMember]
        Azure,

        [EnumMember]
        InternalTestDb,
    }
}
