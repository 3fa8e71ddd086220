/*
 * One cell of a rate variant's price matrix, found where a matrix row (room type) meets a matrix
 * column (guest class and guest count range). CellValue is nullable, so an empty cell is kept
 * apart from a zero price; the cell also stores its own base discount amount and units.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class RateVariantMatrixCell : TorvitroEntity
    {
        [DataMember]
        public long RateVariantMatrixRowId { get; set; }

        [DataMember]
        public virtual RateVariantMatrixRow RateVariantMatrixRow { get; set; }

        [DataMember]
        public long RateVariantMatrixColumnId { get; set; }

        [DataMember]
        public virtual RateVariantMatrixColumn RateVariantMatrixColumn { get; set; }

        [DataMember]
        public decimal? CellValue { get; set; }

        [DataMember]
        public bool IsComputed { get; set; }

        [DataMember]
        public decimal BaseDiscountAmount { get; set; }

        [DataMember]
        public DiscountUnit BaseDiscountUnits { get; set; }
    }
}
