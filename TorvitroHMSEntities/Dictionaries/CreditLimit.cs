using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Credit limit of a folio: the total and the limits of single standard pockets.
    /// </summary>
    [DataContract(IsReference = true)]
    public class CreditLimit : PropertySpecificDictionary
    {
        [DataMember]
        public decimal? FolioCreditLimitAmount { get; set; }

        [DataMember]
        public virtual List<StandardFolioPocketCreditLimit> PocketLimits { get; set; }
    }
}
