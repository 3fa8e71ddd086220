/*
 * Maps a service entity into a printable form: its dates, quantity, local-currency amount and
 * notes, its service item variant resolved through the dictionary registry, an optional lodging
 * reservation, and the date of its timeline entry.
 */
using Torvitro.HMS.Entities;
using System;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Service
{
    public class PrintableServiceDto
    {
        /// <summary>
        /// Properties have private setters, so they are filled only from inside this class, as this
        /// method does.
        /// </summary>
        public static PrintableServiceDto Map(IDictionaryRegistry dictionaries, Torvitro.HMS.Entities.Service service)
        {
            var dto = new PrintableServiceDto
            {
                DateStart = service.StartDateTime,
                DateEnd = service.EndDateTime,
                Quantity = service.Count,
                LocalCurrencyAmount = service.LocalCurrencyAmount,
                Notes = service.Notes,
                ServiceItemVariant = PrintableServiceItemVariantDto.Map(dictionaries, service.ServiceItemVariantId)
            };

            // The lodging reservation is mapped only when the service has one; otherwise
            // LodgingReservation stays null.
            if (service.LodgingReservation != null)
            {
                dto.LodgingReservation = new GroupsEvents.PrintableLodgingReservationDto(
                    dictionaries,
                    service.LodgingReservation);
            }

            // A service without a timeline gets a null StayDate.
            dto.StayDate = service.Timeline?.Date;
            return dto;
        }

        public DateTime DateStart { get; private set; }

        public DateTime DateEnd { get; private set; }

        public DateTime? StayDate { get; private set; }

        public decimal Quantity { get; private set; }

        public decimal LocalCurrencyAmount { get; private set; }

        public string Notes { get; private set; }

        public GroupsEvents.PrintableLodgingReservationDto LodgingReservation { get; private set; }

        public PrintableServiceItemVariantDto ServiceItemVariant { get; private set; }
    }
}
