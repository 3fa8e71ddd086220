/*
 * Point of sale entry that holds its in and out areas as strings, with two flags allowing past or
 * future services to be released.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class PointOfSale : PropertySpecificDictionary
    {
        [DataMember]
        public string InAreas { get; set; }

        [DataMember]
        public string OutAreas { get; set; }

        [DataMember]
        public bool AllowReleasePastServices { get; set; }

        [DataMember]
        public bool AllowReleaseFutureServices { get; set; }
    }
}
