/*
 * Data contract for one configurable field: its settings key, validation kind, display name and
 * the validation kinds its type allows.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Quirco.Common.EF;

namespace Torvitro.HMS.BL.Contracts.Shared
{
    [DataContract]
    [KnownType(typeof(Dictionary<string, string>))]
    public class FieldDescriptorDto:IHasDeletedFlag
    {
        [DataMember]
        public string FieldName { get; set; }

        [DataMember]
        public string ValidationKind { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

	    [DataMember] 
		public Dictionary<string, string> ValidationKindsForType { get; set; }

        /// <summary>
        /// Explicit implementation, reachable only through the interface: reads always return false
        /// and writes throw NotSupportedException.
        /// </summary>
        bool IHasDeletedFlag.IsDeleted
        {
            get { return false; }
            set { throw new System.NotSupportedException(); }
        }
    }
}
