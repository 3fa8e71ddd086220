/*
 * Bulk posting result: the constructor sets the folio count, and ErrorFolioIds starts as an empty
 * array, not null.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Folio.Bulk
{
    [DataContract]
    public class BulkPostChargeResponse
    {
        public BulkPostChargeResponse(int foliosCount)
        {
            FoliosCount = foliosCount;
        }
        [DataMember]
        public int FoliosCount { get; set; }
        [DataMember]
        public long[] ErrorFolioIds { get; set; } = new long[0];
    }
}
