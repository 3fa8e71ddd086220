using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// One marking code (the scanned QR value) of a marked good sold by a transaction.
    /// </summary>
    [DataContract]
    public class TransactionMarkingData
    {
        [DataMember]
        public string QrValue { get; set; }
    }
}
