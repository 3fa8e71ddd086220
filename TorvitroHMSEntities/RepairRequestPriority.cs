/*
 * Priority of a repair request, ordered Low, Normal, High.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities
{
    [DataContract]
    public enum RepairRequestPriority
    {
        [EnumMember] Low,
        [EnumMember] Normal,
        [EnumMember] High,
    }
}
