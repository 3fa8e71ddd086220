/*
 * Flattens a reservation and its related entities into print-ready values, resolving ids through
 * the dictionary registry into codes and names. The base class maps one reservation: guests,
 * companies, guarantee, folio, dates, timelines, agents, custom fields and tags, with each
 * optional part left null when its source is missing. The derived class maps a booking's own
 * reservation through the base constructor. For split bookings it also adds one plain printable
 * copy per split reservation, plus the online payment link.
 */
namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Reservation
{
    using System;
    using System.Linq;
    using System.ComponentModel.DataAnnotations;

    using Torvitro.HMS.BL.Contracts.Booking;
    using Torvitro.HMS.BL.Contracts.PrintableDtos.Clients;
    using Torvitro.HMS.BL.Contracts.PrintableDtos.Folio;
    using Torvitro.HMS.BL.Contracts.PrintableDtos.Shared;
    using Torvitro.HMS.Entities;
    using Torvitro.HMS.Entities.Dictionaries;
    using Torvitro.HMS.Entities.Shared;

    using Quirco.Common.Entities;
    using Quirco.Common.Entities.Dictionaries;
    using Quirco.Common.Infrastructure.Tags;

    /// <summary>
    /// Print model of a booking that may be split over several reservations; its inherited fields
    /// describe the booking's own reservation.
    /// </summary>
    public class SharedPrintableReservationDto : PrintableReservationDto
    {
        private SharedPrintableReservationDto()
        {
        }

        public SharedPrintableReservationDto(IDictionaryRegistry dictionaries, BookingModel model)
        : base(dictionaries, model.Reservation)
        {
            if (model.SplitReservations != null)
            {
                // OrderBy on a bool key sorts false first, so the split reservation whose Id
                // equals the booking's Id leads the array, and the stable sort keeps the rest in
                // their source order. Each entry is a plain PrintableReservationDto, so entries
                // carry no nested bookings of their own.
                SharedBookings = model
                    .SplitReservations.OrderBy(b => b.Id != model.Id)
                    .Select(r => new PrintableReservationDto(dictionaries, r.Reservation)).ToArray();
                // The payment link is set only together with SharedBookings, so with no split
                // reservations both stay null.
                AcquiringPaymentHyperlink = model.OnlinePaymentHyperlink;
            }
        }

        public PrintableReservationDto[] SharedBookings { get; private set; }

        public string AcquiringPaymentHyperlink { get; set; }
    }


    public class PrintableReservationDto
    {
        protected PrintableReservationDto()
        {
        }

        /// <summary>
        /// Every property with a private setter is filled only here, and an absent optional source
        /// leaves its property null.
        /// </summary>
        public PrintableReservationDto(IDictionaryRegistry dictionaries, Reservation res)
        {
            this.ReservationId = res.Id;
            this.GenericNo = res.GenericNo;
            this.Property = new DictionaryEntityDto(dictionaries.GetById<Property>(res.PropertyId));
            this.ReservationCreatedDate = res.CreatedDate;
            if (res.MainGuest != null)
            {
                // The main guest is mapped with a null third argument, while each entry in Guests
                // also receives the reservation.
                this.MainGuest = new PrintableGuestDto(
                    dictionaries, res.MainGuest, null);
            }
            if (res.ReservationGuests != null)
            {
                this.Guests =
                    res.ReservationGuests.Select(g => new PrintableGuestExtDto(dictionaries, g, res))
                        .ToArray();
            }

            if (res.CompanyProfile != null)
            {
                this.Company = new PrintableCompanyDto(dictionaries, res.CompanyProfile);
            }
            if (res.PayingCompanyProfile != null)
            {
                this.PayingCompany = new PrintableCompanyDto(dictionaries, res.PayingCompanyProfile);
            }

            this.Status = res.Status;
            this.Notes = res.Notes;
            // Deposit amount and due date are copied only when a guarantee kind is set, so without
            // one they stay null even if the reservation holds them. An unknown kind id gives a
            // null Guarantee and false for GuaranteeReservationGuaranteed.
            if (res.GuaranteeKindId.HasValue)
            {
                var dict = dictionaries.GetById<GuaranteeKind>(res.GuaranteeKindId.Value);
                this.Guarantee = dict == null ? null : new DictionaryEntityDto(dict);
                this.GuaranteeDepositAmount = res.DepositAmount;
                this.GuaranteeDepositDue = res.DepositDue;
                this.GuaranteeReservationGuaranteed = (dict?.IsReservationGuaranteed ?? false);
            }
            if (res.Folio != null)
            {
                this.Folio = PrintableFolioDto.Map<PrintableFolioDto>(dictionaries, res.Folio);
            }
            this.ArrivalDate = res.ArrivalDate;
            this.ArrivalTime = res.ArrivalTime;
            this.ActualArrivalDate = res.ActualArrivalDate;
            this.DepartureDate = res.DepartureDate;
            this.DepartureTime = res.DepartureTime;
            this.ActualDepartureDate = res.ActualDepartureDate;
            // Only Stay-type timelines are counted, so three Stay timelines plus one of another
            // type give 3.
            this.StayDuration = res.Timelines.Count(t => t.StayType == StayDateRangeType.Stay);
            this.StayChargeUnit = res.StayChargeUnit;
            // Prefers the first Stay timeline and falls back to the first timeline of any type.
            this.FirstTimeline = new PrintableTimelineDto(dictionaries,
                    res.Timelines.FirstOrDefault(t => t.StayType == StayDateRangeType.Stay)
                    ?? res.Timelines.FirstOrDefault());
            // Uses the timeline chosen by GetCurrentTimeline, or the last timeline when that
            // returns null.
            this.CurrentTimeline = new PrintableTimelineDto(dictionaries,
                          res.GetCurrentTimeline()
                          ?? res.Timelines.LastOrDefault());
            this.Timelines = res.Timelines.Select(x => new PrintableTimelineDto(dictionaries, x)).ToArray();
            // The layout text is read from the current timeline, so GuestsLayout follows
            // CurrentTimeline and not FirstTimeline.
            this.GuestsLayout = this.CurrentTimeline?.LayoutString;
            this.CrsAccount = res.CrsAccount;
            if (res.ReservationAgents != null)
            {
                // Null agent entries are skipped, so this array can be shorter than the source
                // list.
                this.ReservationAgents = res.ReservationAgents
                    .Where(a => a != null)
                    .Select(a => new PrintableReservationAgentDto(dictionaries, a))
                    .ToArray();
            }

            if (res.CustomFieldValues != null)
            {
                // Each value is resolved against its field definition, and the dictionary value is
                // looked up only when the value refers to one. That value's code goes to
                // ValueCode, which is otherwise null. Value is the text form of what
                // GetValueBasedOnFieldType returns when called with false as its last argument.
                this.CustomFields = res.CustomFieldValues.Select(cf =>
                    {
                        var customField = dictionaries.GetById<CustomField>(cf.CustomFieldId);
                        var customDictVal = !cf.CustomDictionaryValueId.HasValue
                            ? null
                            : dictionaries.GetById<CustomDictionaryValue>(cf.CustomDictionaryValueId.Value);

                        return new CustomFieldDto
                        {
                            Code = customField.Code,
                            Value = cf.GetValueBasedOnFieldType(customField, customDictVal, false)?.ToString(),
                            ValueCode = customDictVal?.Code
                        };
                    }
                ).ToArray();
            }

            // Tags are stored as one serialized string, and a null or empty string leaves Tags
            // null. Otherwise each deserialized id is resolved to its tag and to its group's code,
            // which is null when the group lookup returns nothing.
            if (!string.IsNullOrEmpty(res.SerializedTags))
            {
                var tagSerializer = new TagsStringSerializer();
                var tags = tagSerializer.Deserialize(res.SerializedTags);
                this.Tags = tags.Select(t =>
                    {
                        var tag = dictionaries.GetById<Tag>(t);
                        return new PrintableTagDto()
                        {
                            GroupCode = dictionaries.GetById<TagGroup>(tag.TagGroupId)?.Code,
                            Code = tag.Code,
                            Name = tag.Name,
                            Color = tag.Color
                        };
                    }
                ).ToArray();
            }
        }

        public long ReservationId { get; private set; }

        public string GenericNo { get; private set; }

        [Display(Name = "Схема проживания")]
        public string GuestsLayout { get; private set; }

        public DateTime ReservationCreatedDate { get; private set; }

        public PrintableGuestDto MainGuest { get; private set; }

        /// <summary>
        /// These read-only values derive from MainGuest and are null when the reservation has no
        /// main guest.
        /// </summary>
        [Display(Name = "Имя гостя")]
        public string GuestName => this.MainGuest?.FullName;

        [Display(Name = "Имя гостя с обращением")]
        public string GuestNameWithTitle => this.MainGuest?.FullNameWithTitle;

        [Display(Name = "Телефон")]
        public string Phone => this.MainGuest?.Phone;

        [Display(Name = "Email")]
        public string Email => this.MainGuest?.Email;

        public PrintableGuestExtDto[] Guests { get; private set; }

        public DictionaryEntityDto Property { get; private set; }

        public PrintableCompanyDto Company { get; private set; }

        /// <summary>
        /// This is null when the reservation has no company profile; PayingCompanyName below works
        /// the same way for the paying company.
        /// </summary>
        [Display(Name = "Компания")]
        public string CompanyName => this.Company?.CompanyName;

        public PrintableCompanyDto PayingCompany { get; private set; }

        [Display(Name = "Компания-плательшик")]
        public string PayingCompanyName => this.PayingCompany?.CompanyName;

        public string Status { get; private set; }

        public string Notes { get; private set; }

        [Display(Name = "Гарантия")]
        public DictionaryEntityDto Guarantee { get; private set; }

        [Display(Name = "Сумма")]
        public decimal? GuaranteeDepositAmount { get; private set; }

        [Display(Name = "Внести до:")]
        public DateTime? GuaranteeDepositDue { get; private set; }

        public bool GuaranteeReservationGuaranteed { get; private set; }

        public PrintableFolioDto Folio { get; private set; }

        [Display(Name = "Дата заезда")]
        public DateTime ArrivalDate { get; private set; }

        public TimeSpan? ArrivalTime { get; private set; }

        public DateTime? ActualArrivalDate { get; private set; }

        [Display(Name = "Дата выезда")]
        public DateTime DepartureDate { get; private set; }

        public TimeSpan? DepartureTime { get; private set; }

        public DateTime? ActualDepartureDate { get; private set; }

        /// <summary>
        /// This is a count of Stay-type timelines, not a difference between ArrivalDate and
        /// DepartureDate.
        /// </summary>
        public int StayDuration { get; private set; }

        public string StayChargeUnit { get; private set; }

        public PrintableTimelineDto FirstTimeline { get; private set; }

        public PrintableTimelineDto CurrentTimeline { get; private set; }

        public PrintableTimelineDto[] Timelines { get; private set; }

        public PrintableReservationAgentDto[] ReservationAgents { get; private set; }

        /// <summary>
        /// Unlike the properties above, CustomFields, Tags and CrsAccount have public setters and
        /// can be replaced after construction.
        /// </summary>
        public CustomFieldDto[] CustomFields { get; set; }

        public PrintableTagDto[] Tags { get; set; }

        public string CrsAccount { get; set; }
    }
}
