/*
 * Market segment entry whose UsedInRates list leads to the rates that reference this segment.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class MarketSegment : PropertySpecificDictionary
    {
        [DataMember]
        public virtual List<Rate> UsedInRates { get; set; }
    }
}
