/*
 * Data contract that asks for a folio's external services, for a refund or otherwise.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Services
{
    [DataContract]
    public class GetExternalServicesRequest
    {
        [DataMember]
        public long FolioId { get; set; }

        [DataMember]
        public bool ForRefund { get; set; }

        public GetExternalServicesRequest(long folioId, bool forRefund) {
            FolioId = folioId;
            ForRefund = forRefund;
        }

        /// <summary>
        /// Leaves FolioId at 0 and ForRefund false.
        /// </summary>
        public GetExternalServicesRequest() { }
    }
}
