using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// How a transaction takes part in corrections. An uncorrected transaction is 0 and goes by
    /// several names in the callers; the counter entry of a correction likewise.
    /// </summary>
    [DataContract]
    public enum CorrectionKind
    {
        [EnumMember] None = 0,
        [EnumMember] Non = None,
        [EnumMember] NoCorrection = None,
        [EnumMember] Regular = None,
        [EnumMember] Normal = None,
        [EnumMember] Original = None,
        [EnumMember] Automatically = 1,
        [EnumMember] Manual = 2,
        [EnumMember] Inverse = 3,
        [EnumMember] Counter = Inverse,
        [EnumMember] Correction = Inverse,
        [EnumMember] Incremental = 4,
        [EnumMember] NegativeSplit = 5,
        [EnumMember] ReportCard = 6,
    }
}
