/*
 * Records one change of a value of type T: its current and previous values, the user who made it,
 * and a timestamp.
 */
using Torvitro.HMS.BL.Contracts.PrintableDtos.User;
using System;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Shared
{
    public class HistoricalChangeDto<T> : IHistoricalChangeDto
    {
        public T Current { get; private set; }

        public T Previous { get; private set; }

        public UserDto Initiator { get; private set; }

        public DateTime Date { get; private set; }

        private HistoricalChangeDto() { } //For deserialize

        public HistoricalChangeDto(T current, T previous, UserDto initiator)
        {
            this.Current = current;
            this.Previous = previous;
            // Date is the local clock time at which this DTO is constructed, not a time taken from
            // the change itself.
            this.Date = DateTime.Now;
            this.Initiator = initiator;
        }
    }
}
