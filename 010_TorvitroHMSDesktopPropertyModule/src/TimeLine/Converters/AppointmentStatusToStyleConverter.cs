/*
 * Maps a timeline entry to one of the configured styles according to the kind and status of the
 * booking it carries. Ordinary reservations are checked first, then lodging reservations, and an
 * entry with neither is treated as a repair request. ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Torvitro.HMS.Desktop.PropertyModule.RoomsTimeLine;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.Desktop.PropertyModule.TimeLine.Converters
{
    public class AppointmentStatusToStyleConverter : IValueConverter
    {
        public Style Reservation { get; set; }
        public Style ReservationWaitList { get; set; }
        public Style ReservationInHouse { get; set; }
        public Style ReservationOut { get; set; }
        public Style ReservationGuaranteed { get; set; }

        public Style RepairRequest { get; set; }

        public Style GroupBookingConfirmed { get; set; }



        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var tlvm = value as RoomTimeLineViewModel;
            // It throws on any other input instead of returning a fallback, so a null binding
            // value also throws.
            if (tlvm == null)
                throw new ArgumentException("Style selector must be bound to object of type RoomTimeLineViewModel");

            if (tlvm.ReservationInfo != null)
            {
                // Status is checked before the guarantee flag, so a guaranteed reservation that is
                // in house or out still gets the in-house or out style.
                if (tlvm.ReservationInfo.Status == ReservationStatus.InHouse)
                    return ReservationInHouse;
                else if (tlvm.ReservationInfo.Status == ReservationStatus.Out)
                    return ReservationOut;
                else if (tlvm.ReservationInfo.Status == ReservationStatus.WaitList)
                    return ReservationWaitList;
                else if (tlvm.ReservationInfo.IsGuaranteed)
                    return this.ReservationGuaranteed;
                else
                    return Reservation;
            }
            else if (tlvm.LodgingReservationInfo != null)
            {
                // In-house group bookings share the reservation in-house style and closed ones the
                // reservation-out style; statuses other than these and Confirmed use the plain
                // reservation style.
                if (tlvm.LodgingReservationInfo.Status == GroupBookingStatus.InHouse)
                    return ReservationInHouse;
                else if (tlvm.LodgingReservationInfo.Status == GroupBookingStatus.Closed)
                    return ReservationOut;
                else if (tlvm.LodgingReservationInfo.Status == GroupBookingStatus.Confirmed)
                    return GroupBookingConfirmed;
                else
                    return Reservation;
            }
            else
            {
                return RepairRequest;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
