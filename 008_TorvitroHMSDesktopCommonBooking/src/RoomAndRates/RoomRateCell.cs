/*
 * Represents one grid cell, holding the pricing of one room type under the rate of its owning row.
 * Money values are built lazily from the model in local or base currency, chosen at construction,
 * and UpdateModel clears them so the new prices appear on the next read. Highlight, priority and
 * availability info are plain fields set from outside. Allowed and UnavailabilityReason write
 * through to the model and raise a notification only when the value actually changes.
 */
using Torvitro.HMS.BL.Contracts.Rates;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using ReasonKind = Torvitro.HMS.BL.Contracts.Rates.UnavailabilityReason;

namespace Torvitro.HMS.Desktop.Common.Booking.RoomAndRates
{
	public sealed class RoomRateCell : ViewModel<RoomPricingForRoomType>
	{
		private readonly DictionaryRegistry _dictionaries;

		public RoomRateCell(DictionaryRegistry dictionaries, RoomRateRow row, RoomPricingForRoomType model, bool localCurrency)
		{
			_dictionaries = dictionaries;
			_row = row;
			_localCurrency = localCurrency;
			UpdateModel(model);
		}

		private readonly RoomRateRow _row;
		public RoomRateRow Row
		{
			get
			{
				return this._row;
			}
		}

		public long RoomTypeId
		{
			get
			{
				return base.Model.RoomTypeId;
			}
		}

		private readonly bool _localCurrency;

		private bool _highlight;
		private bool _isPrioritized;
		private MoneyViewModel _pricePerDay;
		private MoneyViewModel _priceTotal;
		private RoomTypeAvailabilityViewModel _availabilityInfo;

		[UiAspect]
		public MoneyViewModel PriceTotal
		{
			get
			{
				// Any unavailability reason hides the total, whatever value is cached.
				if (Model.Reason != ReasonKind.None)
					return null;
				return _priceTotal ??
					   (_priceTotal = new MoneyViewModel(_dictionaries, _localCurrency
						   ? Model.TotalStayLocalPrice
						   : Model.TotalStayPrice));
			}
			set
			{
				_priceTotal = value;
				OnPropertyChanged(nameof(PriceTotal));
			}
		}

		[UiAspect]
		public MoneyViewModel PricePerDay
		{
			get
			{
				return _pricePerDay ??
					   (_pricePerDay = new MoneyViewModel(_dictionaries,
						   _localCurrency ? Model.FirstDayLocalPrice : Model.FirstDayPrice));
			}
			set
			{
				_pricePerDay = value;
				OnPropertyChanged(nameof(PricePerDay));
			}
		}

		[AffectedByProperties(nameof(UnavailabilityReason))]
		public string UnavailabilityIcon
		{
			get
			{
				// Maps the reason to one of three glyphs. Filter exclusion gets its own glyph, and
				// the availability-limit, no-limit, loss-of-profit and not-allowed reasons share a
				// second. Every other reason, including None, falls back to the third.
				switch (Model.Reason)
				{
					case ReasonKind.ExcludedByFilters:
						return "\uF236";
					case ReasonKind.NoLimit:
					case ReasonKind.AvailabilityLimit:
					case ReasonKind.LossOfProfit:
					case ReasonKind.NotAllowed:
						return "\uF05E";
					default:
						return "\uF059";
				}
			}
		}

		[UiAspect]
		public string UnavailabilityReason
		{
			get
			{
				return Model.UnavailabilityReasonDetails;
			}
			set
			{
				if(Model.UnavailabilityReasonDetails == value)
					return;
				Model.UnavailabilityReasonDetails = value;
				OnPropertyChanged(nameof(UnavailabilityReason));
			}
		}

		[UiAspect]
		public bool Highlight
		{
			get
			{
				return _highlight;
			}
			set
			{
				_highlight = value;
				OnPropertyChanged(nameof(Highlight));
			}
		}

		[UiAspect]
		public bool Allowed
		{
			get
			{
				return Model.Allowed;
			}
			set
			{
				if (Model.Allowed == value)
					return;

				Model.Allowed = value;
				OnPropertyChanged(nameof(Allowed));
			}
		}
		[UiAspect]
		public bool IsPrioritized
		{
			get
			{
				return _isPrioritized;
			}
			set
			{
				_isPrioritized = value;
				OnPropertyChanged(nameof(IsPrioritized));
			}
		}

		[UiAspect]
		public RoomTypeAvailabilityViewModel AvailabilityInfo
		{
			get
			{
				return this._availabilityInfo;
			}
			set
			{
				_availabilityInfo = value;
				OnPropertyChanged(nameof(AvailabilityInfo));
			}
		}

		/// <summary>
		/// Assigning null to both money caches raises their change notifications. Bindings then
		/// re-read them and rebuild them from the new model.
		/// </summary>
		public override void UpdateModel(RoomPricingForRoomType newModel)
		{
			base.UpdateModel(newModel);
			PriceTotal = null;
			PricePerDay = null;
		}
	}
}
