// Stand-in for Amazon.SimpleDB.Model.Attribute and ReplaceableAttribute of the Amazon SDK for .NET 1.x.
namespace Amazon.SimpleDB.Model
{
    /// <summary>
    /// One name/value pair of a SimpleDB item.
    /// </summary>
    public class Attribute
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public Attribute WithName(string name)
        {
            Name = name;
            return this;
        }
    }

    /// <summary>
    /// A pair to put; with Replace set, it replaces every value the name held.
    /// </summary>
    public class ReplaceableAttribute
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public bool Replace { get; set; }

        public ReplaceableAttribute WithName(string name)
        {
            Name = name;
            return this;
        }

        public ReplaceableAttribute WithValue(string value)
        {
            Value = value;
            return this;
        }

        public ReplaceableAttribute WithReplace(bool replace)
        {
            Replace = replace;
            return this;
        }
    }
}
