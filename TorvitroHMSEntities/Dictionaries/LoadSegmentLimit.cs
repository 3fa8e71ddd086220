using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Limit of a load segment for one revenue management group of room types.
    /// </summary>
    [DataContract(IsReference = true)]
    public class LoadSegmentLimit : TorvitroEntity
    {
        [DataMember]
        public long LoadSegmentId { get; set; }

        [DataMember]
        public virtual LoadSegment LoadSegment { get; set; }

        [DataMember]
        public string RevenueManagementGroup { get; set; }

        [DataMember]
        public decimal? MinValue { get; set; }

        [DataMember]
        public decimal? MaxValue { get; set; }
    }
}
