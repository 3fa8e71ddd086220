/*
 * Geographic code entry that holds its parent and grandparent as plain strings rather than as
 * entity references.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class GeoCode : PropertySpecificDictionary
    {
        [DataMember]
        public string Parent { get; set; }

        [DataMember]
        public string GrandParent { get; set; }
    }
}
