using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities
{
    /// <summary>Where an automatic transfer instruction moves the amounts to.</summary>
    [DataContract]
    public enum AutoTransferTargetType
    {
        [EnumMember] Folio,
        [EnumMember] FolioPocket,
        [EnumMember] Transaction,
    }
}
