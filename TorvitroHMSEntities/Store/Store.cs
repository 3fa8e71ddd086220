/*
 * Dictionary entry for a store of a property; store documents and task types point to it by key.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Entities.Store
{
    [DataContract(IsReference = true)]
    public class Store : PropertySpecificDictionary
    {
        [DataMember]
        public string Description { get; set; }
    }
}
