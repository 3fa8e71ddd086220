using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities
{
    /// <summary>State of an operation on an external device (card terminal, fiscal printer).</summary>
    [DataContract]
    public enum ExternalDeviceOperationState
    {
        [EnumMember] Initial,
        [EnumMember] Created,
        [EnumMember] Proceed,
        [EnumMember] Preauthorized,
        [EnumMember] Succeeded,
        [EnumMember] Fail,
        [EnumMember] Failed,
        [EnumMember] Error,
    }
}
