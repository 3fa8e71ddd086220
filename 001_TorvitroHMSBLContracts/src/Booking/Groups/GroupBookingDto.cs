/*
 * Defines data-contract types for group bookings: a set of named link keys, a search filter and
 * the DTO that wraps a GroupBooking entity. The filter and DTO expose DataMember properties for
 * serialization, and the filter renders itself as indented JSON for display or logging.
 */
namespace Torvitro.HMS.BL.Contracts.Booking.Groups
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Torvitro.HMS.BL.Contracts.Clients;
    using Torvitro.HMS.Entities;
    using Torvitro.HMS.Entities.Shared;

    using Newtonsoft.Json;

    using Quirco.Common.Entities;
    using Quirco.Common.Entities.DataAnnotations;
    using Quirco.Common.EF;

    public static class GroupBookingLink
    {
        /// <summary>
        /// Held as static readonly rather than const, so assemblies that use them read the value at
        /// run time instead of copying it in when they compile.
        /// </summary>
        public static readonly string AnchorFolio = "anchorBills";
        public static readonly string AnchorContract = "anchorContract";
        public static readonly string AnchorEvents = "events";
    }

    [DataContract]
    public class GroupBookingFilter : TagFilter
    {
        [DataMember]
        public string Query { get; set; }

        [DataMember]
        public List<GroupBookingStatus> Statuses { get; set; }

        /// <summary>
        /// PropertyId and Limit are nullable here so the filter can leave them unset, whereas
        /// PropertyId on the DTO is always present.
        /// </summary>
        [DataMember]
        public long? PropertyId { get; set; }
        [DataMember]
        public OpenDateRange Range { get; set; }

        [DataMember]
        public int? Limit { get; set; }
        [DataMember]
        public bool IsEvent { get; set; }

        /// <inheritdoc />
        public override string ToString()
        {
            // Json.NET honours the DataContract attribute, so only DataMember properties appear in
            // this text; the base class's members appear only if they are marked the same way.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }

    /// <summary>
    /// Flat projection of a group booking: related companies appear as names and related records as
    /// counts, alongside the balance and its optional currency id.
    /// </summary>
    [DataContract]
    [WrapsEntityOfType(typeof(GroupBooking))]
    public class GroupBookingDto : IHasDeletedFlag, IHasTagsEntity
    {
        [DataMember]
        public string GenericNo { get; set; }
        
        [DataMember]
        public long GroupBookingId { get; set; }
        
        [DataMember]
        public string Status { get; set; }
        
        [DataMember]
        public string Name { get; set; }
        
        [DataMember]
        public string CompanyName { get; set; }
        
        [DataMember]
        public string PayingCompanyName { get; set; }
        
        [DataMember]
        public long PropertyId { get; set; }
        
        [DataMember]
        public DateRange Range { get; set; }

        [DataMember]
        public decimal Balance { get; set; }
        
        [DataMember]
        public long? BalanceCurrencyId { get; set; }
        
        [DataMember]
        public long? GuaranteeKindId { get; set; }

        /// <summary>
        /// Implemented explicitly, so it is reachable only through IHasDeletedFlag; reading it
        /// always gives false.
        /// </summary>
        bool IHasDeletedFlag.IsDeleted
        {
            get { return false; }
            set
            {
                throw new NotImplementedException();
            }
        }
        
        [DataMember]
        public string SerializedTags { get; set; }

        [DataMember]
        public string Notes { get; set; }

        [DataMember]
        public Quota Quota { get; set; }
        
        [DataMember]
        public Folio Folio { get; set; }

        [DataMember]
        public int ContractsCount { get; set; }

        [DataMember]
        public int BookingsCount { get; set; }
        
        [DataMember]
        public int LodgingsCount { get; set; }
        
        [DataMember] 
        public DateTime CreatedDate { get; set; }
        
        [DataMember] 
        public DateTime ModifiedDate { get; set; }

        [DataMember]
        public long? TaxSchemaId { get; set; }

        /// <summary>
        /// Returns a fixed Russian-language label followed by Name; a null Name leaves just the
        /// label.
        /// </summary>
        public override string ToString()
        {
            return $"Групповая бронь - {Name}";
        }
    }
}
