using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities
{
    /// <summary>Result of a night audit (of the whole run or of one of its steps).</summary>
    [DataContract]
    public enum PropertyAuditStatus
    {
        [EnumMember] Ok,
        [EnumMember] Error,
        [EnumMember] Complete,
    }
}
