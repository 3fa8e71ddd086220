/*
 * A flat snapshot of one reservation row for printed group-booking reports, filled once from a
 * reservation guest view model and its underlying model. Amounts the source may lack are either
 * kept nullable or collapsed to zero. Guest layout counts fall back to zero when no layout is
 * loaded.
 */
using System;
using Torvitro.HMS.Desktop.Common.Booking.Quotas.Bookings;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.BookingModule.Groups.Booking
{
	public class PrintableIndividualReservationDto
	{
		/// <summary>
		/// Index is the position the caller passes in and is not derived from the reservation.
		/// </summary>
		public int Index { get; set; }
		public long ReservationId { get; set; }
		public string ReservationGenericNo { get; set; }
		public string ReservationStatus { get; set; }
		public string GuestFullName { get; set; }
		public string RateName { get; set; }
		public string RateCode { get; set; }

		public DateTime ArrivalDate { get; set; }
		public DateTime DepartureDate { get; set; }

		public TimeSpan? ArrivalTime { get; set; }
		public TimeSpan? DepartureTime { get; set; }

		public string RoomTypeName { get; set; }
		public string RoomTypeCode { get; set; }
		public string RoomTypeComment { get; set; }

		public string RoomName { get; set; }
		public string RoomCode { get; set; }

		/// <summary>
		/// Zero rather than null when the source has no revenue value, so totals can be summed
		/// directly.
		/// </summary>
		public decimal TotalRevenueCurrencyAmount { get; set; }

		public decimal TotalRevenueLocalCurrencyAmount { get; set; }

		/// <summary>
		/// Included tax plus added tax, or zero when the included tax is missing.
		/// </summary>
		public decimal TotalTaxAmount { get; set; }

		public decimal? StayCurrencyAmount { get; set; }

		public decimal? StayLocalCurrencyAmount { get; set; }
		public decimal? EarlyInLocalCurrencyAmount { get; set; }
		public decimal? LateOutLocalCurrencyAmount { get; set; }
		public decimal? GuestPayedLocalCurrencyAmount { get; set; }

		public string StayChargeUnit { get; set; }
		public int StayDuration { get; set; }
		public int? StayDurationFact { get; set; }
		public string StayDurationString { get; set; }

		public int Layout_Adult { get; set; }
		public int Layout_Child1 { get; set; }
		public int Layout_Child2 { get; set; }
		public int Layout_Child3 { get; set; }
		public int Layout_Child4 { get; set; }
		public int Layout_Child5 { get; set; }
		public bool Layout_PutOnExtraBed { get; set; }

		public bool IsSelected { get; set; }
		public string DiscountCode { get; set; }
		public decimal? DiscountAmount { get; set; }

		/// <summary>
		/// Status, Rate, ActualRoomType and Model are dereferenced without null checks, so the
		/// reservation must have them set. Room and Layout may be null.
		/// </summary>
		public PrintableIndividualReservationDto(int index, ReservationGuestViewModel res)
		{
			Index = index;

			ReservationId = res.Id;
			ReservationGenericNo = res.GenericNo;
			ReservationStatus = res.Status.Name;
			GuestFullName = res.GuestNameNoTitle;
			RateName = res.Rate.Name;
			RateCode = res.Rate.Code;

			ArrivalDate = res.ArrivalDate;
			DepartureDate = res.DepartureDate;
			ArrivalTime = res.ArrivalTime;
			DepartureTime = res.DepartureTime;
			RoomTypeCode = res.ActualRoomType.Code;
			RoomTypeName = res.ActualRoomType.Name;
			RoomTypeComment = res.ActualRoomType.Comment;
			// An unassigned reservation has no room, so the room name and code stay null.
			if (res.Room != null)
			{
				RoomName = res.Room.Name;
				RoomCode = res.Room.Code;
			}

			TotalRevenueCurrencyAmount = res.TotalRevenueCurrencyAmount.GetValueOrDefault();
			TotalRevenueLocalCurrencyAmount = res.TotalRevenueAmountValue.GetValueOrDefault();
			// For example, included 10 and added 5 gives 15, included 10 and added null gives 10,
			// and included null gives 0 even if added tax is 5.
			TotalTaxAmount = res.TotalIncludedTaxAmountValue.HasValue ? res.TotalIncludedTaxAmountValue.Value + res.TotalAddedTaxAmountValue.GetValueOrDefault() : decimal.Zero;

			// The stay charge unit is cast explicitly to its string form.
			StayChargeUnit = (string)res.StayChargeUnit;
			StayDuration = res.StayDuration;
			StayDurationFact = res.StayDurationFact;
			StayDurationString = res.StayDurationString;

			// The currency stay amount comes from the view model's price and is null when there is
			// no price. The local-currency amounts are read straight from the underlying model.
			StayCurrencyAmount = res.StayAmount?.Amount;
			StayLocalCurrencyAmount = res.Model.LocalCurrencyStayAmount;
			EarlyInLocalCurrencyAmount = res.Model.EarlyInLocalCurrencyAmount;
			LateOutLocalCurrencyAmount = res.Model.LateOutLocalCurrencyAmount;
			GuestPayedLocalCurrencyAmount = res.Model.GuestPayedLocalCurrencyAmount;

			// When either the layout or its model is missing, every count becomes 0 and the
			// extra-bed flag becomes false.
			Layout_Adult = res.Layout?.Model?.AdultCount ?? 0;
			Layout_Child1 = res.Layout?.Model?.Child1Count ?? 0;
			Layout_Child2 = res.Layout?.Model?.Child2Count ?? 0;
			Layout_Child3 = res.Layout?.Model?.Child3Count ?? 0;
			Layout_Child4 = res.Layout?.Model?.Child4Count ?? 0;
			Layout_Child5 = res.Layout?.Model?.Child5Count ?? 0;
			Layout_PutOnExtraBed = res.Layout?.Model?.PutOnExtraBed ?? false;

			IsSelected = res.IsSelected;
			DiscountCode = res.DiscountCode;
			DiscountAmount = res.Discount;
		}
	}
}
