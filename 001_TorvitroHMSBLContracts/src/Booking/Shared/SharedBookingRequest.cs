using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Torvitro.HMS.BL.Contracts.Booking.Services;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Entities.Validation;

namespace Torvitro.HMS.BL.Contracts.Booking.Shared
{
    /// <summary>
    /// Запрос на создание или модификацию общего графика проживания
    /// </summary>
    public class SharedBookingRequest : ValidatableEntity<long>, ISkipAutoTransferCreation
    {
        public long PropertyId { get; set; }
        public long? QuotaId { get; set; }
        public long RoomTypeId { get; set; }
        public long? WaitListId { get; set; }

        /// <summary>
        /// Период, на который составляется бронь. Общий для все графиков проживания
        /// </summary>
        [Required]
        public BookingDateRange BookingDateRange { get; set; }

        /// <summary>
        /// Настройки проживания в формуле. В каждой настройке свой период проживания.
        /// </summary>
        [Required]
        public SharedBookingItem[] Items { get; set; }

        public bool CreateAndSave { get; set; }

        /// <summary>
        /// Юридическое лицо для проживания. null для обычных гостей.
        /// </summary>
        public long? CompanyProfileId { get; set; }

        /// <summary>
        /// Юридическое лицо, которе будет оплачивать проживание. null для обычных гостей.
        /// </summary>
        public long? PayingCompanyProfileId { get; set; }

        /// <summary>
        /// Будет ли создано гостевое представление неизвестных гостей. Иначе - null.
        /// </summary>
        public bool AutoCreateGuestProfiles { get; set; }

        /// <summary>
        /// Будет ли создана бронь командировочного агентства.
        /// </summary>
        public long? CompanyCommissionId { get; set; }
        /// <summary>
        /// если true, при передаче гостя на юр. лицо он автоматически становится агентом
        /// </summary>
        public bool AddAgents { get; set; }
        /// <summary>
        /// Определяет, нужно ли не создавать трасфер и изменить статус на Reserved
        /// </summary>
        public bool SkipAutoTransferCreation { get; set; }
        public long? GuaranteeKindId { get; set; }
        /// <summary>
        /// данные о маркетинге
        /// </summary>
        public MarketingData MarketingData { get; set; }
        /// <summary>
        /// код CRS, например, BK для Booking.com,
        /// </summary>
        public string CrsCode { get; set; }
        //если true, на сервере найдется бронь с тем же ExternalId с обновленными данными
        public bool LinkByExternalId { get; set; }
        /// <summary>
        /// Отключает проверку брони на валидность
        /// </summary>
        public bool DontValidate { get;set; }

        public string Notes { get; set; }

        public ExternalId ExternalId { get; set; }

        public string ImpersonationEmail { get; set; }
    }

    public class SharedBookingItem
    {
        public string GuestName { get; set; }
        public DateTime? GuestBirthdate { get; set; }
        public string GuestDocumentNumber { get; set; }
        public long? GuestProfileId { get; set; }

        /// <summary>
        /// Offset of this guest's stay start from the shared booking range start; zero means the
        /// same start.
        /// </summary>
        public TimeSpan DateFromDifference
        {
            get;
            set;
        }

        /// <summary>
        /// Offset of this guest's stay end from the shared booking range end.
        /// </summary>
        public TimeSpan DateToDifference
        {
            get;
            set;
        }

        public long? DiscountId { get; set; }

        public long RateId { get; set; }

        public List<BookingPackageModel> Packages { get; set; }

        [Required]
        public GuestsLayout Layout { get; set; }

        public string Phone { get; set; }
 
        public string Email { get; set; }

        public string Gender { get; set; }

        public ReservationGuest GetReservationGuest()
        {
            var guest = new ReservationGuest()
            {
                GuestProfileId = GuestProfileId
            };

            guest.SetFullName(GuestName);
            guest.BirthDate = GuestBirthdate;
            guest.Sex = Gender;

            // Only spaces are trimmed; other whitespace stays. A document number with no inner
            // space is all number with a null series.
            if (!string.IsNullOrEmpty(GuestDocumentNumber))
            {
                var tempDocData = GuestDocumentNumber.Trim(' ');

                if (!string.IsNullOrEmpty(tempDocData))
                {
                    string series = null;

                    var spaceIndex = tempDocData.IndexOf(' ');

                    // Splits at the first space only: "12 34 567890" gives series "12" and number
                    // "34 567890". Because the input is trimmed, the index is never 0 here.
                    if (spaceIndex > 0)
                    {
                        series = tempDocData.Substring(0, spaceIndex);
                        tempDocData = tempDocData.Substring(spaceIndex + 1);
                    }

                    // Document data stays unset when the number is null, empty or only spaces.
                    guest.DocumentData = new DocumentData
                    {
                        DocumentSeries = series,
                        DocumentNumber = tempDocData
                    };
                }
            }

            return guest;
        }
    }
}
