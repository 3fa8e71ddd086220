/*
 * Season code entry listing the rate variant links that use it and the calendar periods marked
 * with it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class SeasonCode : PropertySpecificDictionary
    {
        [DataMember]
        public virtual List<RateVariantSeasonCode> UsedInRateVariantSeasonCodes { get; set; }

        [DataMember]
        public virtual List<PropertyCalendar> SeasonPeriods { get; set; }
    }
}
