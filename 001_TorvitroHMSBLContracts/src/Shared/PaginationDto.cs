/*
 * Data contract for paging: an optional start record and an optional record limit, both null when
 * unset.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Shared
{
    [DataContract]
    public class PaginationDto
    {
        [DataMember]
        public int? StartRecord { get; set; }
        [DataMember]
        public int? RecordsLimit { get; set; }
    }
}
