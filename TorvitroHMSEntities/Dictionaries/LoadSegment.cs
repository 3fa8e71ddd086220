/*
 * Load segment entry with a LoadSegmentType, optional overall minimum and maximum values, and
 * per-group limits kept in LoadSegmentLimit rows that point back to it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class LoadSegment : PropertySpecificDictionary
    {
        [DataMember]
        public LoadSegmentType Type { get; set; }

        [DataMember]
        public decimal? MinValue { get; set; }

        [DataMember]
        public decimal? MaxValue { get; set; }

        [DataMember]
        public virtual List<LoadSegmentLimit> LoadSegmentLimits { get; set; }
    }
}
