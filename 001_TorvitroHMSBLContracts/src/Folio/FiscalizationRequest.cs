/*
 * Reports a fiscalization outcome for one queue item: a message, fiscal printer, device serial,
 * fiscal document number and an optional business unit.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Folio
{
    [DataContract]
    public class FiscalizationRequest
    {
        [DataMember]
        public long QueueItemId { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public long FiscalPrinterId { get; set; }
        [DataMember]
        public string DeviceSerialNo { get; set; }
        [DataMember]
        public string FiscalDocumentNo { get; set; }

        [DataMember]
        public long? BusinessUnitId { get; set; }
    }
}
