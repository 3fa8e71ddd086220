using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Rate.DailyRate
{
	using Rate = Torvitro.HMS.Entities.Dictionaries.Rate;
	public class SetDailyRatePriceParams
	{
		/// <summary>
		/// Rate
		/// </summary>
		public Rate Rate { get; set; }

		/// <summary>
		/// Current property date
		/// </summary>
		public DateTime CurrentPropertyDate { get; set; }

		/// <summary>
		/// Begin date of the execution period
		/// </summary>
		public DateTime? DateFrom { get; set; }

		/// <summary>
		/// End date of the execution period
		/// </summary>
		public DateTime? DateTo { get; set; }

		/// <summary>
		/// Day Of Week begin execution
		/// </summary>
		public List<DayOfWeek> DaysOfWeek { get; set; }

		/// <summary>
		/// List Room Types
		/// </summary>
		public List<RoomType> RoomTypes { get; set; }

		/// <summary>
		/// The rate value. 
		/// </summary>
		public decimal? Price { get; set; }

		/// <summary>
		/// Just initialize dates
		/// </summary>
		public bool Initialize { get; set; }

		/// <summary>
		/// The data of the layout detail is working with.
		/// If GuestClass is null then its is a room price, otherwise its is a guest price.
		/// </summary>
		public List<LayoutDetail> LayoutDetails { get; set; }

		/// <summary>
		/// Validate this price info
		/// </summary>
		public void Validate()
		{
			// Checks run in this order: Rate, DateFrom and DateTo are required even when
			// Initialize is set; everything after that is skipped for an initialize-only request.
			if (Rate == null)
				throw new ArgumentException("Rate");

			if (!DateFrom.HasValue)
				throw new ArgumentException("DateFrom");

			if (!DateTo.HasValue)
				throw new ArgumentException("DateTo");

            if (Initialize) return;

            if (RoomTypes == null)
			    throw new ArgumentException("RoomTypes");

            // An empty LayoutDetails list is rejected like a null one, because a price needs at
            // least one room or guest layout to apply to.
            if (LayoutDetails == null || !LayoutDetails.Any())
                throw new ArgumentException("LayoutDetails");

            // RM-57642: HMS Desktop: Rate Management: if user sets Rate for past date application returns "String was not recognized as a valid DateTime." error
            if (CurrentPropertyDate == null || !DateFrom.HasValue) return;

            var nonNullableDateFrom = DateFrom;
            var nonNullableCurrentPropertyDate = CurrentPropertyDate;

            // Only DateFrom is compared, so a period that starts today or later passes even if the
            // property date falls inside it. Example: property date 10th, DateFrom 9th throws;
            // DateFrom 10th passes.
            if (nonNullableDateFrom != null && nonNullableDateFrom.Value < nonNullableCurrentPropertyDate)
            {
                // Thrown as ApplicationException with a localized message, unlike the
                // ArgumentException checks above that carry only the property name.
                throw new ApplicationException("Price in the past cannot be changed".Loc());
            }
		}
	}
}
