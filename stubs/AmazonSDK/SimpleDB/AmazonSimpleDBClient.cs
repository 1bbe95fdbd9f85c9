// Stand-in for Amazon.SimpleDB.AmazonSimpleDBClient of the Amazon SDK for .NET 1.x. Domains are
// containers of the local folder store (service folder "SimpleDB") and items are empty objects
// whose metadata pairs are the item's attributes.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Amazon.SimpleDB.Model;
using LocalCloudStore;

namespace Amazon.SimpleDB
{
    /// <summary>
    /// Works on the local store; the keys are accepted and not checked.
    /// </summary>
    public class AmazonSimpleDBClient : AmazonSimpleDB
    {
        private readonly LocalObjectStore _store = new LocalObjectStore("SimpleDB");

        public AmazonSimpleDBClient(string awsAccessKeyId, string awsSecretAccessKey)
        {
        }

        /// <summary>
        /// Creating a domain that exists already succeeds and leaves it as it is.
        /// </summary>
        public CreateDomainResponse CreateDomain(CreateDomainRequest request)
        {
            _store.CreateContainer(request.DomainName);
            return new CreateDomainResponse();
        }

        /// <summary>
        /// Adds each attribute value; with Replace set, the value replaces every value the name held.
        /// </summary>
        public PutAttributesResponse PutAttributes(PutAttributesRequest request)
        {
            var attributes = ReadAttributes(request.DomainName, request.ItemName);
            foreach (var attribute in request.Attribute.Where(a => a.Replace))
            {
                attributes.RemoveAll(a => a.Key == attribute.Name);
            }
            foreach (var attribute in request.Attribute)
            {
                var pair = new KeyValuePair<string, string>(attribute.Name, attribute.Value);
                if (!attributes.Contains(pair))
                {
                    attributes.Add(pair);
                }
            }
            _store.WriteObject(request.DomainName, request.ItemName, new MemoryStream(), attributes, null);
            return new PutAttributesResponse();
        }

        /// <summary>
        /// A missing item has no attributes, so its result list is empty.
        /// </summary>
        public GetAttributesResponse GetAttributes(GetAttributesRequest request)
        {
            var attributes = ReadAttributes(request.DomainName, request.ItemName);
            return new GetAttributesResponse
            {
                GetAttributesResult = new GetAttributesResult
                {
                    Attribute = attributes.Select(a => new Attribute { Name = a.Key, Value = a.Value }).ToList()
                }
            };
        }

        /// <summary>
        /// An attribute with a value deletes that value, one without a value deletes every value
        /// of the name, and a request without attributes deletes the whole item. An item left
        /// without attributes no longer exists.
        /// </summary>
        public DeleteAttributesResponse DeleteAttributes(DeleteAttributesRequest request)
        {
            var attributes = ReadAttributes(request.DomainName, request.ItemName);
            if (request.Attribute.Count == 0)
            {
                attributes.Clear();
            }
            foreach (var attribute in request.Attribute)
            {
                attributes.RemoveAll(a => a.Key == attribute.Name && (attribute.Value == null || a.Value == attribute.Value));
            }
            if (attributes.Count == 0)
            {
                _store.DeleteObject(request.DomainName, request.ItemName);
            }
            else
            {
                _store.WriteMetadata(request.DomainName, request.ItemName, attributes);
            }
            return new DeleteAttributesResponse();
        }

        private List<KeyValuePair<string, string>> ReadAttributes(string domainName, string itemName)
        {
            if (!_store.ContainerExists(domainName))
            {
                throw new AmazonSimpleDBException("The specified domain does not exist.", "NoSuchDomain");
            }
            var item = _store.ReadObject(domainName, itemName);
            return item == null ? new List<KeyValuePair<string, string>>() : item.Metadata;
        }
    }
}
