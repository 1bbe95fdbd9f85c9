// Stand-in for Amazon.SimpleDB.AmazonSimpleDB, the SimpleDB client interface of the Amazon SDK for
// .NET 1.x: the domain and attribute calls this program makes.
using Amazon.SimpleDB.Model;

namespace Amazon.SimpleDB
{
    /// <summary>
    /// SimpleDB keeps items by domain; each item holds name/value attributes, and a name may hold
    /// several values.
    /// </summary>
    public interface AmazonSimpleDB
    {
        CreateDomainResponse CreateDomain(CreateDomainRequest request);

        PutAttributesResponse PutAttributes(PutAttributesRequest request);

        GetAttributesResponse GetAttributes(GetAttributesRequest request);

        DeleteAttributesResponse DeleteAttributes(DeleteAttributesRequest request);
    }
}
