// Stand-in for the SimpleDB request and response classes of the Amazon SDK for .NET 1.x
// (Amazon.SimpleDB.Model): the domain and attribute calls this program makes.
using System.Collections.Generic;

namespace Amazon.SimpleDB.Model
{
    public class CreateDomainRequest
    {
        public string DomainName { get; set; }

        public CreateDomainRequest WithDomainName(string domainName)
        {
            DomainName = domainName;
            return this;
        }
    }

    public class CreateDomainResponse
    {
    }

    public class PutAttributesRequest
    {
        public PutAttributesRequest()
        {
            Attribute = new List<ReplaceableAttribute>();
        }

        public string DomainName { get; set; }

        public string ItemName { get; set; }

        public List<ReplaceableAttribute> Attribute { get; set; }

        public PutAttributesRequest WithDomainName(string domainName)
        {
            DomainName = domainName;
            return this;
        }

        public PutAttributesRequest WithItemName(string itemName)
        {
            ItemName = itemName;
            return this;
        }

        public PutAttributesRequest WithAttribute(params ReplaceableAttribute[] attributes)
        {
            Attribute.AddRange(attributes);
            return this;
        }
    }

    public class PutAttributesResponse
    {
    }

    /// <summary>
    /// Unlike the SDK's GetAttributesRequest, which can name the attributes to return, this stub
    /// has no attribute-name list, so a call always returns every attribute of the item.
    /// </summary>
    public class GetAttributesRequest
    {
        public string DomainName { get; set; }

        public string ItemName { get; set; }

        public GetAttributesRequest WithDomainName(string domainName)
        {
            DomainName = domainName;
            return this;
        }

        public GetAttributesRequest WithItemName(string itemName)
        {
            ItemName = itemName;
            return this;
        }
    }

    public class GetAttributesResponse
    {
        public GetAttributesResult GetAttributesResult { get; set; }
    }

    public class GetAttributesResult
    {
        /// <summary>
        /// One entry per value: a name holding two values appears twice.
        /// </summary>
        public List<Attribute> Attribute { get; set; }
    }

    public class DeleteAttributesRequest
    {
        public DeleteAttributesRequest()
        {
            Attribute = new List<Attribute>();
        }

        public string DomainName { get; set; }

        public string ItemName { get; set; }

        public List<Attribute> Attribute { get; set; }

        public DeleteAttributesRequest WithDomainName(string domainName)
        {
            DomainName = domainName;
            return this;
        }

        public DeleteAttributesRequest WithItemName(string itemName)
        {
            ItemName = itemName;
            return this;
        }

        public DeleteAttributesRequest WithAttribute(params Attribute[] attributes)
        {
            Attribute.AddRange(attributes);
            return this;
        }
    }

    public class DeleteAttributesResponse
    {
    }
}
