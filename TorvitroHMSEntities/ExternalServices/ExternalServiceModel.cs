using System.Runtime.Serialization;

namespace Torvitro.HMS.ExternalServices.Shared.Models
{
    /// <summary>
    /// A service of an external system that can be posted to a folio.
    /// </summary>
    [DataContract]
    public class ExternalServiceModel
    {
    }
}
