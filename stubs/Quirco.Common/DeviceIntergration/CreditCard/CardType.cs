// Stand-in for the Quirco device integration library: the payment system of a bank card.
using System.Runtime.Serialization;

namespace Quirco.Common.DeviceIntergration.CreditCard
{
    [DataContract]
    public enum CardType
    {
        [EnumMember] Unknown = 0,
        [EnumMember] Visa,
        [EnumMember] MasterCard,
        [EnumMember] Maestro,
        [EnumMember] Mir,
        [EnumMember] AmericanExpress,
        [EnumMember] UnionPay,
        [EnumMember] Jcb
    }
}
