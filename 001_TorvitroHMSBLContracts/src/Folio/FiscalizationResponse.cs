/*
 * Empty data contract, so a fiscalization reply carries no data.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Folio
{
    [DataContract]
    public class FiscalizationResponse
    {
    }
}
