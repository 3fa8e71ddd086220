// Stand-in for the WCF Data Services client (System.Data.Services.Common) DataServiceKeyAttribute:
// the key properties of a generated client type.
using System.Collections.ObjectModel;

namespace System.Data.Services.Common
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class DataServiceKeyAttribute : Attribute
    {
        public DataServiceKeyAttribute(params string[] keyNames)
        {
            KeyNames = new ReadOnlyCollection<string>(keyNames);
        }

        public ReadOnlyCollection<string> KeyNames { get; }
    }
}
