using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.ServiceItems
{
    /// <summary>
    /// Which dates of ordered services the release filter looks at; passed to the release query as
    /// its number.
    /// </summary>
    [DataContract]
    public enum OrderedServicesDatesType
    {
    }
}
