/*
 * One row of a rate variant's price matrix for a single room type. It carries an enabled flag, an
 * optional room amount and its cells, each of which names a matrix column. It also holds the
 * packages attached to that row through link rows.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Price matrix row: one room type of the rate variant.
    /// </summary>
    [DataContract(IsReference = true)]
    public class RateVariantMatrixRow : TorvitroEntity
    {
        [DataMember]
        public long RateVariantId { get; set; }

        [DataMember]
        public virtual RateVariant RateVariant { get; set; }

        [DataMember]
        public long RoomTypeId { get; set; }

        [DataMember]
        public virtual RoomType RoomType { get; set; }

        [DataMember]
        public bool IsEnabled { get; set; }

        [DataMember]
        public decimal? RoomAmount { get; set; }

        [DataMember]
        public virtual List<RateVariantMatrixCell> Cells { get; set; }

        [DataMember]
        public virtual List<RateVariantMatrixRowPackage> Packages { get; set; }
    }
}
