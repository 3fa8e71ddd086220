/*
 * Base filter carrying the ids of tags to match; GuestProfileFilter extends it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Clients
{
    [DataContract]
    public class TagFilter
    {
        [DataMember]
        public List<long> TagIds { get; set; }
    }
}
