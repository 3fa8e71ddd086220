/*
 * Progress of a fiscalization queue entry: queued, processing, done or failed. Explicit numbers
 * keep stored values stable even if the members are reordered.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities
{
    [DataContract]
    public enum FiscalizationQueueStatus
    {
        [EnumMember] Queued = 0,
        [EnumMember] Processing = 1,
        [EnumMember] Done = 2,
        [EnumMember] Error = 3,
    }
}
