/*
 * Gathers search criteria for company profiles on top of the inherited TagFilter members,
 * serialized as a data contract; the boolean flags are false and the nullable numbers are null
 * when not set.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Clients
{
    [DataContract]
    public class CompanyProfileFilter : TagFilter
    {
        [DataMember]
        public string Query { get; set;}

        [DataMember]
        public bool ShowArchive { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool IsAgent { get; set; }

        [DataMember]
        public bool IsPayer { get; set; }

        [DataMember]
        public bool IsSeller { get; set; }

        [DataMember]
        public int? RecordCount { get; set; }

        [DataMember]
        public string INN { get; set; }

        [DataMember]
        public string KPP { get; set; }

        [DataMember]
        public bool WithCustomFields { get; set; }

        [DataMember]
        public bool WithComissions { get; set; }

        /// <summary>
        /// Skip and Limit are nullable, so a null value leaves that side of paging unspecified;
        /// RecordCount is kept separately from both.
        /// </summary>
        [DataMember]
        public int? Skip { get; set; }

        [DataMember]
        public int? Limit { get; set; }
    }
}
