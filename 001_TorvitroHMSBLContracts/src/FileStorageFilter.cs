/*
 * Filter for stored-file queries: an optional id, the owner id and type as strings, and flags to
 * include deleted entries and skip thumbnails.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts
{
    public class FileStorageFilter
    {
        [DataMember]
        public long? Id { get; set; }

        [DataMember]
        public string OwnerId { get; set; }

        [DataMember]
        public string OwnerType { get; set; }

        [DataMember]
        public bool IncludeDeleted { get; set; }

        [DataMember]
        public bool DontIncludeThumbs { get; set; }
    }
}
