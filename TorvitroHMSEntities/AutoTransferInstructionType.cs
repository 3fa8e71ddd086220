using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// Whether an automatic transfer instruction is a template of the owner or one included in a
    /// folio from such a template.
    /// </summary>
    [DataContract]
    public enum AutoTransferInstructionType
    {
        [EnumMember] Template,
        [EnumMember] IncludedIn,
    }
}
