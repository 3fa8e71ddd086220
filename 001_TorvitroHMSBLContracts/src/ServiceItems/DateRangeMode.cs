using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.ServiceItems
{
    /// <summary>
    /// How the release filter's DateFrom..DateTo is applied; passed to the release query as its
    /// number.
    /// </summary>
    [DataContract]
    public enum DateRangeMode
    {
    }
}
