/*
 * Level of a HiLevelLogEntry, serialized by member name.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.HiLevelLog
{
    [DataContract]
    public enum LogLevel
    {
        [EnumMember] Info,
        [EnumMember] Warning,
        [EnumMember] Error,
        [EnumMember] Comment,
    }
}
