// Stand-in for the Quirco framework (Quirco.Common): the entries of one dictionary, keyed by its type name.
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Quirco.Common.Infrastructure.DictionaryRegistry
{
    [DataContract]
    public class DictionaryDefinition<T>
    {
        [DataMember]
        public string DictionaryType { get; set; }

        [DataMember]
        public ICollection<T> Values { get; set; }
    }
}
