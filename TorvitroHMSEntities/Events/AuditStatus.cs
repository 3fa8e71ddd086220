/*
 * Stages reported in AuditEvent.Status.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.Events
{
    [DataContract]
    public enum AuditStatus
    {
        /// <summary>
        /// Only EnumMember-marked values serialize.
        /// </summary>
        [EnumMember] Started,
        [EnumMember] Completed,
        [EnumMember] Error,
    }
}
