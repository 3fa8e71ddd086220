using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// Fiscal (cash register) state of a transaction and of its post-fiscalization.
    /// </summary>
    [DataContract]
    public enum FiscalState
    {
        [EnumMember] Non = 0,
        [EnumMember] Pending = 1,
        [EnumMember] Charging = 2,
        [EnumMember] Charged = 3,
        [EnumMember] Refunding = 4,
        [EnumMember] Refunded = 5,
        [EnumMember] Done = 6,
        [EnumMember] Closed = 7,
        [EnumMember] Error = 8,
        [EnumMember] Off = 9,
        [EnumMember] Fiscalized = 10,
        [EnumMember] Unfiscalized = 11,
    }
}
