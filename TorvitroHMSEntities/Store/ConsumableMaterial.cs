/*
 * Dictionary entry for a property's consumable material with bar code, weight, optional expiry
 * date and description; store registry rows and task material rows refer to it by key.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Entities.Store
{
    [DataContract(IsReference = true)]
    public class ConsumableMaterial : PropertySpecificDictionary
    {
        [DataMember]
        public string BarCode { get; set; }

        [DataMember]
        public float Weight { get; set; }

        [DataMember]
        public DateTime? ExpiryDate { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
