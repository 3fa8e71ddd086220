/*
 * Link row tying a package to one price matrix row, by id and navigation property; a row's
 * Packages list is made of these entries.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class RateVariantMatrixRowPackage : TorvitroEntity
    {
        [DataMember]
        public long RateVariantMatrixRowId { get; set; }

        [DataMember]
        public virtual RateVariantMatrixRow RateVariantMatrixRow { get; set; }

        [DataMember]
        public long PackageId { get; set; }

        [DataMember]
        public virtual Package Package { get; set; }
    }
}
