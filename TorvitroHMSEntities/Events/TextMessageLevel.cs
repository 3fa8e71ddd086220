/*
 * Severity of a text message event: info, warning or error.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.Events
{
    [DataContract]
    public enum TextMessageLevel
    {
        [EnumMember] Info,
        [EnumMember] Warning,
        [EnumMember] Error,
    }
}
