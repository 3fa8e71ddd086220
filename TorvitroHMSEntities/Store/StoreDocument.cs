/*
 * Header of a store document for one store; its lines are StoreRegistry rows pointing back through
 * DocumentId, and a task can refer to it through StoreDocumentId.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Entities.Store
{
    [DataContract(IsReference = true)]
    public class StoreDocument : TaggedEntity
    {
        [DataMember]
        public long StoreId { get; set; }

        [DataMember]
        public Store Store { get; set; }

        [DataMember]
        public List<StoreRegistry> Items { get; set; }
    }
}
