/*
 * Link record joining a service item to a point of sale; ServiceItem.PointOfSales holds these
 * links.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class ServiceItemPointOfSale : TorvitroEntity
    {
        [DataMember]
        public long ServiceItemId { get; set; }

        [DataMember]
        public virtual ServiceItem ServiceItem { get; set; }

        [DataMember]
        public long PointOfSaleId { get; set; }

        [DataMember]
        public virtual PointOfSale PointOfSale { get; set; }
    }
}
