/*
 * Kinds a transaction can have, each marked for data-contract serialization and pinned to a fixed
 * value.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities
{
    [DataContract]
    public enum TransactionKind
    {
        [EnumMember] Original = 0,
        [EnumMember] Correction = 1,
        [EnumMember] CorrectionSplit = 2,
        [EnumMember] Tax = 3,
    }
}
