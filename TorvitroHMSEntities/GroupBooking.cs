/*
 * Group booking of a property, with an optional folio, company and paying company profiles, a
 * discount and guarantee kind, a rate, quotas, agents, a status history, custom fields and lodging
 * reservations. Status stores a GroupBookingStatus code, and WorkflowStatus parses and writes that
 * code. Quota exposes the active quota from the Quotas list; its setter removes every active quota
 * and leaves only the given one active. Adding and modifying both need GroupBooking_Modify, while
 * the delete permission is null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Shared;
using Quirco.Common.Entities.Security;
using Quirco.Common.Entities.Permissions;
using Quirco.Common.Workflow;
using Quirco.Common.Entities;
using Torvitro.HMS.Entities.Security;
using System.Linq;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class GroupBooking : TaggedEntity, IHasFolio, IHasPermissions, IPropertySpecificEntity
    {
        [DataMember]
        public string GenericNo { get; set; }

        /// <summary>Client-side key of a group booking that has no Id yet.</summary>
        [DataMember]
        [NotMapped]
        public Guid? TempId { get; set; }

        /// <summary>
        /// Unlike TempId above, Guid is both stored and serialized.
        /// </summary>
        [DataMember]
        public Guid Guid { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Holds a GroupBookingStatus code, e.g. "CONF" for Confirmed, and is read and written
        /// through WorkflowStatus.
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public string Notes { get; set; }

        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public Property Property { get; set; }

        /// <summary>
        /// Nullable, so a group booking can exist without a folio.
        /// </summary>
        [DataMember]
        public long? FolioId { get; set; }

        [DataMember]
        public Folio Folio { get; set; }

        [DataMember]
        public long? CompanyProfileId { get; set; }

        [DataMember]
        public CompanyProfile CompanyProfile { get; set; }

        /// <summary>
        /// The company that pays may differ from the booking company in CompanyProfileId.
        /// </summary>
        [DataMember]
        public long? PayingCompanyProfileId { get; set; }

        [DataMember]
        public CompanyProfile PayingCompanyProfile { get; set; }

        [DataMember]
        public long? GuaranteeKindId { get; set; }

        [DataMember]
        public GuaranteeKind GuaranteeKind { get; set; }

        [DataMember]
        public long? DiscountId { get; set; }

        [DataMember]
        public Discount Discount { get; set; }

        /// <summary>
        /// The three event discounts are kept as Ids only, with no navigation properties.
        /// </summary>
        [DataMember]
        public long? EventLodgingDiscountId { get; set; }

        [DataMember]
        public long? EventServicesDiscountId { get; set; }

        [DataMember]
        public long? EventEquipmentDiscountId { get; set; }

        [DataMember]
        public long? OutsideGroupDatesRateId { get; set; }

        [DataMember]
        public Rate OutsideGroupDatesRate { get; set; }

        /// <summary>
        /// Holds the active quota and any other quotas; use the Quota property to switch the active
        /// one.
        /// </summary>
        [DataMember]
        public List<Quota> Quotas { get; set; }

        [DataMember]
        public List<GroupBookingAgent> BookingAgents { get; set; }

        [DataMember]
        public List<GroupBookingStatusChangeLog> StatusChangeLog { get; set; }

        [DataMember]
        public List<CustomFieldValue> CustomFieldValues { get; set; }

        [DataMember]
        public List<LodgingReservation> LodgingReservations { get; set; }

        [DataMember]
        public long? ManagerUserId { get; set; }

        /// <summary>The group is charged by the group rate (OutsideGroupDatesRateId) on its dates too.</summary>
        [DataMember]
        public bool IsGroupRate { get; set; }

        /// <summary>The group's own rate, the one also used outside the group dates.</summary>
        [IgnoreDataMember]
        [NotMapped]
        public long? DefaultRateId
        {
            // DefaultRateId is only another name for OutsideGroupDatesRateId. It is neither
            // serialized nor mapped, so the value is sent and stored only once.
            get => OutsideGroupDatesRateId;
            set => OutsideGroupDatesRateId = value;
        }

        /// <summary>
        /// Not a mapped relation: ExternalId rows point back by EntityType and EntityId, not by a
        /// foreign key here.
        /// </summary>
        [DataMember]
        [NotMapped]
        public List<ExternalId> ExternalIds { get; set; }

        /// <summary>
        /// Not stored; nothing in this class fills it.
        /// </summary>
        [DataMember]
        [NotMapped]
        public IDictionary<PermissionDto, PermissionEvaluationResult> Permissions { get; set; }

        /// <summary>
        /// Computed from <see cref="Status"/>; setting it writes the status code back.
        /// </summary>
        [IgnoreDataMember]
        [NotMapped]
        public IWorkflowStatus WorkflowStatus
        {
            // EntityEnum.Parse finds the GroupBookingStatus whose code matches Status; what it
            // returns for an unknown or null code is decided there.
            get => EntityEnum<GroupBookingStatus>.Parse(Status);
            // Writes only the code, and a null status writes null.
            set => Status = value?.Code;
        }

        /// <summary>
        /// Adding a group booking needs the same permission as modifying one.
        /// </summary>
        public Permission GetAddPermission()
        {
            return TorvitroPermission.GroupBooking_Modify;
        }

        /// <summary>Group bookings are not deleted, so there is no delete permission.</summary>
        public Permission GetDeletePermission()
        {
            return null;
        }

        public Permission GetModifyPermission()
        {
            return TorvitroPermission.GroupBooking_Modify;
        }

        /// <summary>
        /// The active quota of the group booking (its dates are the group's dates); a quota set here
        /// becomes the active one in place of the former.
        /// </summary>
        [IgnoreDataMember]
        [NotMapped]
        public Quota Quota
        {
            // The first quota with IsActive set, or null when Quotas is null or holds no active
            // quota.
            get => Quotas?.FirstOrDefault(q => q.IsActive);
            set
            {
                // Creates the list on demand, so a new group booking can get a quota.
                if (Quotas == null)
                    Quotas = new List<Quota>();
                // Removes the former active quota rather than deactivating it, and removes the
                // value itself so it is not added twice. Example: with Quotas [A active, B],
                // setting B leaves [B], with B active.
                Quotas.RemoveAll(q => q.IsActive || q == value);
                // Setting null only removes the active quota, leaving the group with none.
                if (value != null)
                {
                    // Marked active before it is added, so the getter finds it.
                    value.IsActive = true;
                    Quotas.Add(value);
                }
            }
        }
    }
}
