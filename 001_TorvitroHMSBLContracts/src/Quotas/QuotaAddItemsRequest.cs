/*
 * Data contract that asks for stay items to be added to a quota, with a flag for setting default
 * rate packages.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities;
using Torvitro.HMS.BL.Contracts.Booking;

namespace Torvitro.HMS.BL.Contracts.Quotas
{
    [DataContract]
    public class QuotaAddItemsRequest
    {
        /// <summary>
        /// Required marks Quota and ItemInfos for data-annotation validation. The constructor
        /// itself accepts nulls.
        /// </summary>
        [DataMember, Required]
        public Quota Quota { get; set; }

        [DataMember, Required]
        public BookingStayInfo[] ItemInfos { get; set; }

        [DataMember]
        public bool SetDefaultRatePackages { get; set; }
        public QuotaAddItemsRequest(Quota quota, BookingStayInfo[] itemInfos, bool setDefaultRatePackages) {
            Quota = quota;
            ItemInfos = itemInfos;
            SetDefaultRatePackages = setDefaultRatePackages;
        }
    }
}
