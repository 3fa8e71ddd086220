/*
 * Flattens one reservation timeline into print fields. These cover guest layout counts, rate, room
 * type and its category, room, discount, stay price in timeline and local currency, package and
 * standalone service-item totals with their included taxes, and the date range. Every value is
 * computed once in the constructor, and most setters are private. Money totals skip anything
 * flagged deleted, while the package name list and package DTOs do not.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Torvitro.HMS.BL.Contracts.PrintableDtos.Dictionaries;
using Torvitro.HMS.BL.Contracts.PrintableDtos.Shared;

using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using static Torvitro.HMS.Entities.Reservation;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Reservation
{
	public class PrintableTimelineDto
	{
		private PrintableTimelineDto()
		{
		}

		/// <summary>
		/// The timeline, its Layout, SharedTimeline and DateRange, and the registry must all be
		/// non-null, because each is dereferenced without a check.
		/// </summary>
		public PrintableTimelineDto(IDictionaryRegistry dictionaries, ReservationTimeline timeline)
		{
			LayoutString = timeline.Layout.ToString();
			LayoutTotal = timeline.Layout.GetTotalGuestsCount();

			AdultCount = timeline.Layout.AdultCount;
			Children1Count = timeline.Layout.Child1Count;
			Children2Count = timeline.Layout.Child2Count;
			Children3Count = timeline.Layout.Child3Count;
			Children4Count = timeline.Layout.Child4Count;
			Children5Count = timeline.Layout.Child5Count;
			PutOnExtraBed = timeline.Layout.PutOnExtraBed;

			// The rate entity is wrapped in a RateDto, and RateCode and RateName are copied from
			// that wrapper.
			Rate = new RateDto(dictionaries.GetById<Rate>(timeline.RateId));

			RoomType = dictionaries.GetDto<RoomType>(timeline.SharedTimeline.RoomTypeId);
			RateCode = Rate?.Code;
			RateName = Rate?.Name;
			RoomTypeCode = RoomType?.Code;
			RoomTypeName = RoomType?.Name;

			// The room type entity is fetched again to read Comment and RoomTypeCategoryId. If it
			// is not found, the comment and both category fields stay null.
			var roomTypeEntity = dictionaries.GetById<RoomType>(timeline.SharedTimeline.RoomTypeId);
			this.RoomTypeComment = roomTypeEntity?.Comment;
			if (roomTypeEntity != null)
			{
				var category = dictionaries.GetById<RoomTypeCategory>(roomTypeEntity.RoomTypeCategoryId);
				this.RoomTypeCategoryCode = category?.Code;
				this.RoomTypeCategoryName = category?.Name;
			}
			if (timeline.SharedTimeline?.RoomId != null)
			{
				Room = new PrintableRoomDto(dictionaries, timeline.SharedTimeline.RoomId);
			}

			// The discount fields are filled only when DiscountId is set. The id must then
			// resolve, because Code is read without a null check.
			if (timeline.DiscountId.HasValue)
			{
				var discount = dictionaries.GetById<Discount>(timeline.DiscountId.Value);

				DiscountCode = discount.Code;
				DiscountName = discount.Name;
				DiscountAmount = discount.DiscountAmount;
			}

			StayPrice = timeline.StayPriceAmount;
			StayPriceOriginal = timeline.OriginalStayPriceAmount;
			StayLocalPriceCurrencyNls = dictionaries.GetById<Currency>(timeline.StayPriceLocalCurrencyId)?.NlsCode;
			StayLocalPrice = timeline.StayPriceLocalCurrencyAmount;
			StayLocalPriceOriginal = timeline.OriginalStayPriceLocalCurrencyAmount;
			StayLocalPriceCurrencyNls = dictionaries.GetById<Currency>(timeline.StayPriceLocalCurrencyId)?.NlsCode;

			// Only the first stay transaction supplies the code. A null or empty list passes a
			// null id to GetCode and GetName.
			StayTransactionCodeCode = dictionaries.GetCode<TransactionCode>(
				timeline.StayTransactions?.FirstOrDefault()?.TransactionCodeId);
			StayTransactionCodeName = dictionaries.GetName<TransactionCode>(
				timeline.StayTransactions?.FirstOrDefault()?.TransactionCodeId);

			// When Packages is null, the name list stays null, both package sums stay 0, and
			// PackagesDtos keeps its empty initial list.
			if (timeline.Packages != null)
			{
				// Names are joined over every package, deleted ones included, for example
				// "Breakfast, Spa".
				Packages = string.Join(", ",
					timeline.Packages.Select(p =>
						dictionaries.GetName<Package>(p.PackageId)));

				// The price is summed at transaction level, and the package, the service item and
				// the transaction must each be non-deleted. Example: an item with transactions of
				// 100 and 50, where the 50 is deleted, contributes 100.
				PackagesLocalPrice = timeline.Packages
											.Where(pk => !pk.IsDeleted && pk.ServiceItems != null)
											.SelectMany(x => x.ServiceItems)
											.Where(si => !si.IsDeleted && si.Transactions != null)
											.SelectMany(si => si.Transactions)
											.Where(t => !t.IsDeleted)
											.Sum(t => t.LocalCurrencyAmount);
				// Like the price total, this tax sum leaves out deleted service items inside
				// non-deleted packages.
				PackagesIncludedTaxAmount = timeline.Packages
											.Where(pk => !pk.IsDeleted && pk.ServiceItems != null)
											.SelectMany(x => x.ServiceItems)
											.Where(si => !si.IsDeleted)
											.Sum(x => x.GetIncludedTaxAmount());
				// A DTO is built for every package that has ServiceItems, deleted or not, and each
				// one receives the whole timeline.
				PackagesDtos = timeline.Packages
											.Where(p => p.ServiceItems != null)
											.Select(a => new PrintablePackageDto(timeline, a, dictionaries))
											.ToList() ?? new List<PrintablePackageDto>();
			}
			// Standalone items are those without a PackageId. Their item-level LocalCurrencyAmount
			// is summed, not their transactions.
			if (timeline.ServiceItems != null)
			{
				this.ServiceItemsLocalPrice = timeline.ServiceItems
					.Where(si => !si.PackageId.HasValue && !si.IsDeleted)
					.Sum(x => x.LocalCurrencyAmount);
				this.ServiceItemsIncludedTaxAmount = timeline.ServiceItems
					.Where(si => !si.PackageId.HasValue && !si.IsDeleted)
					.Sum(x => x.GetIncludedTaxAmount());
			}
			// Example: a stay of 3000, packages of 500 and service items of 200 give 3700. Any
			// part whose source collection was null adds 0.
			TotalLocalPrice = StayLocalPrice + this.PackagesLocalPrice + this.ServiceItemsLocalPrice;

			TimelineDateStart = timeline.DateRange.DateTimeFrom;
			TimelineDateEnd = timeline.DateRange.DateTimeTo;

			// A null stay transaction list gives 0 tax.
			StayIncludedTaxAmount = timeline.StayTransactions?.Sum(t => t.IncludedTaxAmount) ?? 0;
		}

		public string RoomTypeCode { get; private set; }

		public string RoomTypeName { get; private set; }

		public string RateName { get; private set; }

		public string RateCode { get; private set; }

		public string LayoutString { get; private set; }

		public int LayoutTotal { get; private set; }

		public int AdultCount { get; private set; }

		public int Children1Count { get; private set; }

		public int Children2Count { get; private set; }

		public int Children3Count { get; private set; }

		public int Children4Count { get; private set; }

		public int Children5Count { get; private set; }

		public bool PutOnExtraBed { get; private set; }

		public PrintableRoomDto Room { get; private set; }

		public RateDto Rate { get; private set; }

		public DictionaryEntityDto RoomType { get; private set; }

		/// <summary>
		/// The initializer keeps this list non-null when the timeline has no packages.
		/// </summary>
		public List<PrintablePackageDto> PackagesDtos { get; set; } = new List<PrintablePackageDto>();

		public string Packages { get; private set; }

		public string DiscountCode { get; private set; }

		public string DiscountName { get; private set; }

		public decimal? DiscountAmount { get; private set; }

		public decimal StayPrice { get; private set; }

		public decimal StayIncludedTaxAmount { get; private set; }

		public decimal StayPriceOriginal { get; private set; }

		public string StayPriceCurrencyNls { get; set; }

		public decimal StayLocalPrice { get; private set; }

		public decimal StayLocalPriceOriginal { get; private set; }

		public string StayLocalPriceCurrencyNls { get; private set; }

		public string StayTransactionCodeCode { get; private set; }

		public string StayTransactionCodeName { get; private set; }

		public decimal PackagesLocalPrice { get; private set; }

		public decimal PackagesIncludedTaxAmount { get; private set; }

		public decimal ServiceItemsLocalPrice { get; private set; }

		public decimal ServiceItemsIncludedTaxAmount { get; private set; }

		public decimal TotalLocalPrice { get; private set; }

		public DateTime TimelineDateStart { get; private set; }

		public DateTime TimelineDateEnd { get; private set; }

		public string RoomTypeComment { get; private set; }
		
		public string RoomTypeCategoryCode { get; private set; }

		public string RoomTypeCategoryName { get; private set; }
	}
}
