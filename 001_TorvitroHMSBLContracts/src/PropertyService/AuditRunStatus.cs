/*
 * Data-contract result of an audit run, with values jumping from 1 to 40 for UnspecifiedError.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.PropertyService
{
    [DataContract]
    public enum AuditRunStatus
    {
        [EnumMember]
        Success = 0,

        [EnumMember]
        PreviousAuditDidnotFinish = 1,

        [EnumMember]
        UnspecifiedError = 40
    }
}
