/*
 * Printable payment record linking a payment's amount, name and optional date to a reservation,
 * held both by id and as a shared printable reservation.
 */
using System;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Reservation
{
    public class PaymentReservationDto
    {
        public PaymentReservationDto()
        {
        }
        
        public SharedPrintableReservationDto Reservation { get; set; }

        public long ReservationId { get; set; }

        public decimal PaymentAmount { get; set; }

        public string PaymentName { get; set; }

        public DateTime? PaymentDate { get; set; }
    }
}
