using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Channels;
using Torvitro.HMS.Entities.Dictionaries.Interfaces;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// The hotel: its current (business) date, check-in and check-out times and settings.
    /// </summary>
    [DataContract(IsReference = true), System.ComponentModel.DisplayName("Гостиница")]
    public class Property : DictionaryEntity, IHasCustomFieldValues
    {
        [DataMember]
        public DateTime CurrentDate { get; set; }

        [DataMember]
        public TimeSpan? NightCheckinTime { get; set; }

        [DataMember]
        public TimeSpan? NightCheckoutTime { get; set; }

        [DataMember]
        public TimeSpan DayCheckinTime { get; set; }

        [DataMember]
        public TimeSpan DayCheckoutTime { get; set; }

        [DataMember]
        public int OverbookingLimit { get; set; }

        [DataMember]
        public bool IsRoomCleaningWorkflowEnabled { get; set; }

        [DataMember]
        public bool AllowTemporaryLeave { get; set; }

        [DataMember]
        public CurrencyConvertionMode CurrencyConversionMode { get; set; }

        [DataMember]
        public long? LocalCurrencyId { get; set; }

        [DataMember]
        public virtual Currency LocalCurrency { get; set; }

        [DataMember]
        public long? RestaurantFolioPocketId { get; set; }

        [DataMember]
        public virtual StandardFolioPocket RestaurantFolioPocket { get; set; }

        [DataMember]
        public string ConfigurationXml { get; set; }

        [DataMember]
        public virtual List<Room> Rooms { get; set; }

        [DataMember]
        public virtual List<RoomType> RoomTypes { get; set; }

        [DataMember]
        public virtual List<ServiceItem> ServiceItems { get; set; }

        [DataMember]
        public virtual List<GuestClass> GuestClasses { get; set; }

        [DataMember]
        public virtual List<Quota> Quotas { get; set; }

        [DataMember]
        public virtual List<ChannelQuota> ChannelQuotas { get; set; }

        [DataMember]
        [NotMapped]
        public List<CustomFieldValue> CustomFieldValues { get; set; }

        private PropertyConfiguration _configuration;

        /// <summary>
        /// Settings kept as XML in ConfigurationXml. The object is read once and kept; assigning it
        /// (the same object too) writes the XML back.
        /// </summary>
        [NotMapped]
        public PropertyConfiguration Configuration
        {
            get { return _configuration ?? (_configuration = PropertyConfiguration.FromXml(ConfigurationXml)); }
            set
            {
                _configuration = value;
                ConfigurationXml = value?.ToXml();
            }
        }

        /// <summary>
        /// Check-in time for the charge unit; hourly stays have none.
        /// </summary>
        public TimeSpan? GetCheckinTime(StayChargeUnit stayChargeUnit)
        {
            if (stayChargeUnit == StayChargeUnit.Night || stayChargeUnit == StayChargeUnit.Month)
                return NightCheckinTime;
            if (stayChargeUnit == StayChargeUnit.Day)
                return DayCheckinTime;
            return null;
        }

        /// <summary>
        /// Check-out time for the charge unit; hourly stays have none.
        /// </summary>
        public TimeSpan? GetCheckoutTime(StayChargeUnit stayChargeUnit)
        {
            if (stayChargeUnit == StayChargeUnit.Night || stayChargeUnit == StayChargeUnit.Month)
                return NightCheckoutTime;
            if (stayChargeUnit == StayChargeUnit.Day)
                return DayCheckoutTime;
            return null;
        }

        /// <summary>
        /// Whether bookings may be moved to dates before the current date of the property.
        /// </summary>
        public bool AllowPastDataChanges()
        {
            return Configuration?.BookingSettings?.AllowPastDataChanges == true;
        }

        /// <summary>
        /// Repairs of the loaded rooms that are under way at the given moment (started, not ended,
        /// not completed, not deleted), by room id.
        /// </summary>
        public Dictionary<long, RepairRequest> GetCurrentActiveRepairRooms(DateTime dateTime)
        {
            var result = new Dictionary<long, RepairRequest>();
            foreach (var repair in (Rooms ?? new List<Room>()).SelectMany(r => r.RepairRequests ?? new List<RepairRequest>()))
            {
                if (repair.DeletedDate == null && repair.CompleteDate == null && repair.StartDate <= dateTime && dateTime < repair.EndDate)
                {
                    result[repair.RoomId] = repair;
                }
            }
            return result;
        }
    }
}
