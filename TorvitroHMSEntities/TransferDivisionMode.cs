using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// How an automatic transfer instruction divides the amount it moves: the whole amount, a
    /// percentage of it, or up to a turnover limit.
    /// </summary>
    [DataContract]
    public enum TransferDivisionMode
    {
        [EnumMember] PassEntireAmount,
        [EnumMember] Persent,
        [EnumMember] Turnover,
        [EnumMember] NoTransfer,
    }
}
