// Stand-in for the Quirco framework (Quirco.Common): kind of an operation on a bank card terminal.
using System.Runtime.Serialization;

namespace Quirco.Common.DeviceIntergration.CreditCard
{
    [DataContract]
    public enum CreditCardOperationType
    {
        [EnumMember] Payment,
        [EnumMember] Purchase,
        [EnumMember] Refund,
        [EnumMember] Preauthorization,
        [EnumMember] AdditionalPreauthorization,
        [EnumMember] PreauthorizationCompletion,
        [EnumMember] PreauthorizationConsume,
        [EnumMember] PreAuthorizationCreate,
        [EnumMember] PreAuthorizationApply,
        [EnumMember] FinancialSuccess,
        [EnumMember] RefundSuccess,
        [EnumMember] PreauthSuccess,
        [EnumMember] PreauthCorrectionSuccess,
    }
}
