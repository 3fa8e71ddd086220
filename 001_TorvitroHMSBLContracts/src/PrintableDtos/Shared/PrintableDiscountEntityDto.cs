/*
 * Printable discount: the dictionary entry fields plus the discount amount, which is read-only and
 * set once in the constructor.
 */
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Shared
{
    public class PrintableDiscountEntityDto : DictionaryEntityDto
    {
        public decimal DiscountAmount { get; }

        public PrintableDiscountEntityDto(Discount discount) : base(discount)
        {
            this.DiscountAmount = discount.DiscountAmount;
        }
    }
}
