/*
 * Printable rate: the dictionary entry fields from the base class plus the rate's description,
 * copied at construction.
 */
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.BL.Contracts.PrintableDtos.Shared;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Reservation
{
    public class RateDto : DictionaryEntityDto
    {
        public RateDto(Rate rate): base(rate)
        {
            Description = rate.Description;
        }

        public string Description
        {
            set;
            get;
        }
    }
}
