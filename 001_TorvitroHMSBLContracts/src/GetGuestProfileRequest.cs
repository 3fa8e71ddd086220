/*
 * Request for one guest profile, found by numeric id or by generic number, optionally limiting how
 * many transactions are loaded.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts
{
    [DataContract]
    public class GetGuestProfileRequest
    {
        public GetGuestProfileRequest(long? id, int? transactionsLoadLimit = null)
        {
            Id = id;
            TransactionsLoadLimit = transactionsLoadLimit;
        }

        /// <summary>
        /// Sets only GenericNo and leaves Id null, so the generic number is the only lookup key.
        /// </summary>
        public GetGuestProfileRequest(string genericNo, int? transactionsLoadLimit = null)
        {
            GenericNo = genericNo;
            TransactionsLoadLimit = transactionsLoadLimit;
        }

        [DataMember]
        public long? Id { get; set; }

        [DataMember]
        public int? TransactionsLoadLimit { get; set; }

        [DataMember]
        public string GenericNo { get; set; }
    }
}
