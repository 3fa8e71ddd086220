/*
 * Data contract for saving a guest profile: the profile, whether to create a new one, a switch to
 * skip duplicate checks, the profile chosen among duplicates, the duplicate list and a
 * notification container. IsReference keeps shared references intact, and the known types register
 * containers typed to this request and to GuestProfile with the serializer.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Entities;
using Quirco.Common.Entities;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.BL.Contracts
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(NotificationContainer<GuestProfileSaveRequest>))]
    [KnownType(typeof(NotificationContainer<GuestProfile>))]
    public class GuestProfileSaveRequest
    {
        [DataMember]
        public GuestProfile GuestProfile { get; set; }

        [DataMember]
        public bool CreateNewProfile { get; set; }

        [DataMember]
        public bool IgnoreDuplicates { get; set; }

        [DataMember]
        public long? SelectedProfileId { get; set; }

        [DataMember]
        public List<GuestProfileDto> Duplicates { get; set; }

        [DataMember]
        public NotificationContainer Container { get; set; }

        /// <summary>
        /// Neither constructor sets GuestProfile, so it must be assigned after construction.
        /// </summary>
        public GuestProfileSaveRequest(bool createNewProfile, bool ignoreDuplicates,NotificationContainer container)
        {
            CreateNewProfile = createNewProfile;
            IgnoreDuplicates = ignoreDuplicates;
            Container = container;
        }

        /// <summary>
        /// Leaves CreateNewProfile false.
        /// </summary>
        public GuestProfileSaveRequest(bool ignoreDuplicates, NotificationContainer container)
        {
            IgnoreDuplicates = ignoreDuplicates;
            Container = container;
        }
    }
}
