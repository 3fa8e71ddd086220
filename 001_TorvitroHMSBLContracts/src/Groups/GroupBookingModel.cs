/*
 * Wraps a GroupBooking entity for transfer and adds reservations, changed quota items, possible
 * workflow transitions, reservation folios, log entries and save options. Property id, folio,
 * folio id, permissions and workflow status are not stored here: they read from and write through
 * to the wrapped GroupBooking, so it must be non-null for its whole lifetime. Validation adds a
 * rule that the group name is present.
 */
using Quirco.Common.Entities.DataAnnotations;
using Quirco.Common.Entities.Permissions;
using Quirco.Common.Entities.Security;
using Quirco.Common.Entities.Validation;
using Quirco.Common.Workflow;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.HiLevelLog;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;
using Quirco.Common.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using Quirco.Common.EF;
using Newtonsoft.Json;

namespace Torvitro.HMS.BL.Contracts.Groups
{
    [DataContract]
    [LocalizedDisplayName("Group reservation")]
    [ManagedRequirementFieldCondition("DirectBill", "При безналичной гарантии")]
    [KnownType(typeof(GuestCheckoutPostingMode))]
    public class GroupBookingModel : ValidatableEntity<long>,
        IWorkflowObject,
        IHasPermissions,
        IHasFolio,
        IEntity,
        ICancelableEntity,
        IValidatableObject,
        IHasCheckoutPostingMode,
        ISkipAutoTransferCreation
    {
        /// <summary>
        /// Reads through to GroupBooking, so it throws NullReferenceException if GroupBooking has
        /// been set to null.
        /// </summary>
        public long PropertyId => GroupBooking.PropertyId;

        [DataMember]
        [ManagedRequirementField]
        public GroupBooking GroupBooking { get; set; }

        /// <summary>
        /// Initialized to false explicitly, and the model does not change it.
        /// </summary>
        [DataMember]
        public bool BookingDataSyncConfirmed { get; set; } = false;

        [DataMember]
        [SkipWhileDifferenceAnalysis]
        public List<ReservationDto> Reservations { get; set; }

        [DataMember]
        [SkipWhileDifferenceAnalysis]
        public List<QuotaItem> ChangedQuotaItems { get; set; }

        [DataMember]
        [SkipWhileDifferenceAnalysis]
        public TransitionDescriptor<GroupBookingStatus>[] PossibleStates { get; set; }

        /// <summary>
        /// FolioId and Folio are computed from GroupBooking and carry no DataMember, so they travel
        /// only inside the serialized GroupBooking itself.
        /// </summary>
        public long? FolioId => GroupBooking.FolioId;

        [DataMember]
        public Entities.Folio[] ReservationFolios { get; set; }

        [DataMember]
        public string GroupBookingHyperlink { get; set; }

        public Entities.Folio Folio => GroupBooking.Folio;
        
        /// <summary>
        /// The constructor dereferences groupBooking right away, so passing null throws. It copies
        /// Id and TempId from the entity and starts with an empty Reservations list;
        /// ChangedQuotaItems, PossibleStates and ReservationFolios stay null.
        /// </summary>
        public GroupBookingModel(GroupBooking groupBooking) {
            GroupBooking = groupBooking;

            Id = groupBooking.Id;
            TempId = groupBooking.TempId;
            Reservations = new List<ReservationDto>();
        }

        /// <summary>
        /// Serialized by the data contract serializer but skipped by Json.NET because of
        /// JsonIgnore. Getting and setting go straight to GroupBooking.Permissions.
        /// </summary>
        [DataMember, JsonIgnore]
        public IDictionary<PermissionDto, PermissionEvaluationResult> Permissions {
            get { return GroupBooking.Permissions; }
            set { GroupBooking.Permissions = value; }
        }

        public Permission GetAddPermission() {
            return GroupBooking.GetAddPermission();
        }

        public Permission GetDeletePermission() {
            return GroupBooking.GetDeletePermission();
        }

        public Permission GetModifyPermission() {
            return GroupBooking.GetModifyPermission();
        }

        /// <summary>
        /// Not a DataMember; the value lives on GroupBooking and travels with it.
        /// </summary>
        public IWorkflowStatus WorkflowStatus {
            get { return GroupBooking.WorkflowStatus; }
            set { GroupBooking.WorkflowStatus = value; }
        }

        /// <summary>
        /// Returns false when Reservations is null or empty. Otherwise it returns true as soon as
        /// one reservation's Status passes ReservationStatus.IsActive.
        /// </summary>
        public bool HasActiveReservations() {
            return Reservations != null && Reservations.Any(r => ReservationStatus.IsActive(r.Status));
        }

        [DataMember]
        public long? CancellationReasonId { get; set; }

        /// <summary>
        /// Carries no DataMember attribute, so it is not sent over the wire and stays local to the
        /// process that sets it.
        /// </summary>
        public int LastSaveAffectedEntriesCount { get; set; }

        [DataMember]
        [SkipWhileDifferenceAnalysis]
        public GuestCheckoutPostingMode? CheckoutPostingMode { get; set; }

        /// <summary>
        /// Yields at most one error, attached to the "Name" member, when GroupBooking.Name is null
        /// or empty. A name made only of spaces passes this check.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext) {
            if (string.IsNullOrEmpty(GroupBooking.Name)) {
                yield return new ValidationResult(Loc("Group reservation name must be specified"), new[] { "Name" });
            }
        }

        [DataMember]
        public bool SkipAutoTransferCreation {get; set;}

        /// <summary>
        /// The initializer runs only through normal construction. The data contract serializer does
        /// not call constructors, so after deserialization the list holds whatever arrived on the
        /// wire.
        /// </summary>
        [DataMember]
        public List<HiLevelLogEntry> HiLevelLogEntries { get; set; } = new List<HiLevelLogEntry>();

        [DataMember]
        [NotMapped]
        public long? WaitListId { get; set; }
    }
}
