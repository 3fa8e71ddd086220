/*
 * Data contract for saving a company profile: a switch to skip duplicate checks, the profile
 * chosen among found duplicates, the duplicate list and a notification container. IsReference
 * keeps shared object references intact.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities;
using Quirco.Common.Entities;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.BL.Contracts
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(NotificationContainer<CompanyProfileSaveRequest>))]
    public class CompanyProfileSaveRequest
    {
        [DataMember]
        public bool IgnoreDuplicates { get; set; }

        [DataMember]
        public long? SelectedProfileId { get; set; }

        [DataMember]
        public List<CompanyProfile> Duplicates { get; set; }

        [DataMember]
        public NotificationContainer Container { get; set; }

        /// <summary>
        /// Leaves SelectedProfileId and Duplicates null.
        /// </summary>
        public CompanyProfileSaveRequest(bool ignoreDuplicates, NotificationContainer container)
        {
            IgnoreDuplicates = ignoreDuplicates;
            Container = container;
        }
    }
}
