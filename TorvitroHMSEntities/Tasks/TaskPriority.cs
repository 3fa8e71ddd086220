/*
 * Task priority; declaration order gives Low 0, Normal 1 and High 2.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities.Tasks
{
    [DataContract]
    public enum TaskPriority
    {
        [EnumMember] Low,
        [EnumMember] Normal,
        [EnumMember] High,
    }
}
