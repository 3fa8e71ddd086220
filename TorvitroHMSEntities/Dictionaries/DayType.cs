/*
 * Dictionary entry for a day type; its two serialized lists lead to the rate variant day types
 * that use it and to the property calendar entries that mark its periods.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class DayType : PropertySpecificDictionary
    {
        [DataMember]
        public virtual List<RateVariantDayType> UsedInRateVariantDayTypes { get; set; }

        [DataMember]
        public virtual List<PropertyCalendar> DayTypePeriods { get; set; }
    }
}
