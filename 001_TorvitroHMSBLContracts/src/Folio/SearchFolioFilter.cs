/*
 * Holds optional criteria for searching folios, with MaxRows set to 10 by the constructor.
 * DataContractSerializer does not run constructors when it deserializes. So the default of 10
 * applies only to objects created in code, and a message that omits MaxRows yields 0.
 * QueryWithoutGenericNo has no DataMember attribute, so it is not sent and is false after
 * deserialization.
 */
using Torvitro.HMS.Shared;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Folio
{
    [DataContract]
    public class SearchFolioFilter
    {
        public SearchFolioFilter()
        {
            MaxRows = 10;
        }

        [DataMember]
        public long? FolioId { get; set; }

        [DataMember]
        public long[] FoliosIds { get; set; }

        [DataMember]
        public string FolioGenericNo { get; set; }

        [DataMember]
        public string KeyCardId { get; set; }

        [DataMember]
        public string LoyaltyCardId { get; set; }

        [DataMember]
        public string Query { get; set; }

        public bool QueryWithoutGenericNo { get; set; }

        [DataMember]
        public string RoomCode { get; set; }

        [DataMember]
        public bool IncludeClosed { get; set; }

        [DataMember]
        public FolioType? FolioType { get; set; }

        [DataMember]
        public int MaxRows { get; set; }
        [DataMember]
        public bool IncludeExtendedInfo { get; set; }
        [DataMember]
        public bool OpenOnly { get; set; }
    }
}
