using System;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.Booking
{
    /// <summary>
    /// Дополнительные условия для выборки графиков проживания
    /// </summary>
    public class TimelineFilter
    {
        /// <summary>
        /// Идентификаторы номеров - если null или пустой, то по всем номерам
        /// </summary>
        public long[] RoomIds { get; set; }

        /// <summary>
        /// В каких состояниях должны быть брони, обязательное
        /// </summary>
        public ReservationStatus[] ReservationStatuses { get; private set; }

        /// <summary>
        /// В какие даты есть графики проживания
        /// </summary>
        public DateTime? Date { get; private set; }

        /// <summary>
        /// В какой диапазон дат должны попадать графики
        /// </summary>
        public OpenDateRange DateRange { get; set; }

        /// <summary>
        /// Reservation statuses are required but not checked here; a null array is stored as given.
        /// </summary>
        public TimelineFilter(ReservationStatus[] reservationStatuses)
        {
            ReservationStatuses = reservationStatuses;
        }

        /// <summary>
        /// Narrows the filter to a single room and, when a date is given, to stays on that date.
        /// </summary>
        public TimelineFilter(long roomId, ReservationStatus[] reservationStatuses, DateTime? date)
            : this(reservationStatuses)
        {
            RoomIds = new[] { roomId };
            Date = date;
        }
    }
}
