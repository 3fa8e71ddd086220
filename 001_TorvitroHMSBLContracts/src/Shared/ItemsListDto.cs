/*
 * Generic data contract that pairs an array of items with a separately reported total record
 * count.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Shared
{
    [DataContract]
    public class ItemsListDto<T>
    {
        [DataMember]
        public int TotalRecords { get; set; }

        [DataMember]
        public T[] Items { get; set; }
    }
}
