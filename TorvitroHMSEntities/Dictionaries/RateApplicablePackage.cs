/*
 * Link row between one Rate and one Package, each held as an id plus a navigation property; a
 * rate's ApplicablePackages list is made of these rows.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class RateApplicablePackage : TorvitroEntity
    {
        [DataMember]
        public long RateId { get; set; }

        [DataMember]
        public virtual Rate Rate { get; set; }

        [DataMember]
        public long PackageId { get; set; }

        [DataMember]
        public virtual Package Package { get; set; }
    }
}
