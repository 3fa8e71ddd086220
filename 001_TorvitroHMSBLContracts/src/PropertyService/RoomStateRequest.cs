/*
 * Requests a state change for a set of rooms: hold and visual occupancy flags, a reset flag,
 * cleaning status and type, and a hold comment. The room list carries a NotEmpty annotation, and a
 * cleaning rule is checked through IValidatableObject.
 */
using Torvitro.HMS.Entities;
using Quirco.Common.Entities.DataAnnotations;
using Quirco.Common.Entities.Validation;
using Quirco.SimpleLocalizer;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.PropertyService
{
    [DataContract]
    public class RoomStateRequest : ValidatableEntity<long>, IValidatableObject
    {
        public RoomStateRequest() { }

        public RoomStateRequest(long[] roomIds)
        {
            RoomIds = roomIds;
        }

        [DataMember]
        [NotEmpty(ErrorMessage = "RoomStateRequest_RoomIds_Комнаты_должны_быть_заданы")]
        public long[] RoomIds
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable flags allow three states: true, false, or not given.
        /// </summary>
        [DataMember]
        public bool? IsHolded
        {
            get;
            set;
        }

        [DataMember]
        public bool? IsVisuallyOccupied
        {
            get;
            set;
        }

        [DataMember]
        public bool ResetVisuallyOccupiedFlag { get; set; }

        [DataMember]
        public CleaningStatus CleaningStatus { get; set; }

        [DataMember]
        public long? CleaningTypeId { get; set; }

        [DataMember]
        public string CurrentHoldStatusComment { get; set; }

        /// <summary>
        /// Implemented explicitly, so it can be called only through the IValidatableObject
        /// interface.
        /// </summary>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            var messages = new List<ValidationResult>();
            // The rule runs only when CleaningStatus is not null. Dirty with a null CleaningTypeId
            // is flagged against CleaningTypeId, while Dirty with a cleaning type id of 7 passes.
            if (CleaningStatus != null) 
                this.UpdateValidationError(
                    () => CleaningStatus == CleaningStatus.Dirty && CleaningTypeId == null,
                    messages, "Choose a housekephing type".Loc(), nameof(CleaningTypeId));
            return messages;
        }
    }
}
