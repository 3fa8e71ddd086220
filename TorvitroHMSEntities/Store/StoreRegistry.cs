/*
 * One line of a store document: which consumable material and how much of it, with keys to both
 * the document and the material.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Entities.Store
{
    [DataContract(IsReference = true)]
    public class StoreRegistry : TaggedEntity
    {
        [DataMember]
        public long DocumentId { get; set; }

        [DataMember]
        public StoreDocument Document { get; set; }

        [DataMember]
        public long ConsumableMaterialId { get; set; }

        [DataMember]
        public ConsumableMaterial ConsumableMaterial { get; set; }

        /// <summary>
        /// Decimal, so fractional quantities fit.
        /// </summary>
        [DataMember]
        public decimal Quantity { get; set; }
    }
}
