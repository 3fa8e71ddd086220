/*
 * Maps a lodging reservation into a printable form. The room, event type, rate and discount are
 * resolved through the dictionary registry, alongside the reservation's guest count, dates and
 * assembly times. The seating is found by matching the reservation's SeatingId among the seatings
 * of the room's type. PrintableSeatingDto carries that seating's name and guest count.
 */
using System;
using System.Linq;
using Torvitro.HMS.BL.Contracts.PrintableDtos.Dictionaries;
using Torvitro.HMS.BL.Contracts.PrintableDtos.Shared;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.GroupsEvents
{
    public class PrintableLodgingReservationDto
    {
        public PrintableRoomDto Room { get; }
        public DictionaryEntityDto EventType { get; }
        public PrintableSeatingDto Seating { get; }
        public int GuestsCount { get; }
        public DateTime DateStart { get; }
        public DateTime DateEnd { get; }
        public DateTime AssemblyStartDate { get; }
        public DateTime DisassemblyEndDate { get; }
        /// <summary>
        /// AssemblyTime and DisassemblyTime are copied from the reservation's minute values, so
        /// both are counts of minutes.
        /// </summary>
        public int AssemblyTime { get; }
        public int DisassemblyTime { get; }
        public DictionaryEntityDto Rate { get; }
        public DictionaryEntityDto Discount { get; }
        public decimal LocalCurrencyAmount { get; }

        public PrintableLodgingReservationDto(IDictionaryRegistry dictionaries, LodgingReservation reservation)
        {
            var dbRoom = dictionaries.GetById<Room>(reservation.RoomId);
            // Seating is null when the room type has no seating list or when none of its seatings
            // has the reservation's SeatingId.
            var dbSeating = dictionaries.GetById<RoomType>(dbRoom.RoomTypeId).Seatings?.FirstOrDefault(s => s.Id == reservation.SeatingId);
            // The printable room is built from the room id separately from the lookup above, which
            // is used only to reach the room type.
            Room = new PrintableRoomDto(dictionaries, reservation.RoomId);
            EventType = dictionaries.GetDto<EventType>(reservation.EventTypeId);
            Seating = dbSeating == null ? null : new PrintableSeatingDto(dbSeating);
            GuestsCount = reservation.GuestsCount;
            DateStart = reservation.StartDate;
            DateEnd = reservation.EndDate;
            AssemblyStartDate = reservation.AssemblyStart;
            DisassemblyEndDate = reservation.DisassemblyEnd;
            AssemblyTime = reservation.AssemblyTimeMinutes;
            DisassemblyTime = reservation.DisassemblyTimeMinutes;
            Rate = dictionaries.GetDto<Rate>(reservation.RateId);
            Discount = dictionaries.GetDto<Discount>(reservation.DiscountId);
            LocalCurrencyAmount = reservation.LocalCurrencyAmount;
        }
    }

    /// <summary>
    /// MaxGuestsCount takes the seating's GuestsCount, so it reports the capacity of that seating
    /// arrangement rather than the reservation's own GuestsCount.
    /// </summary>
    public class PrintableSeatingDto
    {
        public string Name { get; set; }
        public int MaxGuestsCount { get; set; }

        public PrintableSeatingDto(RoomTypeSeating seating)
        {
            Name = seating.Name;
            MaxGuestsCount = seating.GuestsCount;
        }
    }

}
