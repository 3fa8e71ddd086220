/*
 * Data contract with the result of a night audit run for one property: a run status, the property
 * and an error text.
 */
using Torvitro.HMS.Entities.Dictionaries;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.PropertyService
{
    [DataContract]
    public class NightAuditResult
    {
        [DataMember]
        public AuditRunStatus AuditRunStatus { get; set; }

        /// <summary>
        /// Derived from AuditRunStatus and not a DataMember, so receivers compute it again from the
        /// transferred status.
        /// </summary>
        public bool IsSuccess {
            get { return AuditRunStatus == AuditRunStatus.Success; }
        }

        [DataMember]
        public Property Property { get; set; }

        [DataMember]
        public string Error { get; set; }

        public NightAuditResult() { }

        public NightAuditResult(AuditRunStatus status, Property property)
        {
            AuditRunStatus = status;
            Property = property;
        }
        /// <summary>
        /// Leaves AuditRunStatus at its enum default value and Error null.
        /// </summary>
        public NightAuditResult(Property property) {
            Property = property;
        }
    }
}
