/*
 * Wraps one day's pricing for the daily breakdown list, exposing its position, effective date,
 * rate and prices. The local-currency flag chosen at construction decides whether Price and
 * PackagePrice use the local amounts or the base amounts. Both money view models are built on
 * first read and then reused.
 */
using System;
using Torvitro.HMS.BL.Contracts.Rates;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Common.Booking.RoomAndRates
{
	public sealed class DailyDetailsViewModel : ViewModel<DailyPricingInfo>
	{
		private readonly DictionaryRegistry _dictionaries;
		private readonly int _order;
		private readonly bool _localCurrency;
		private MoneyViewModel _price;
		private MoneyViewModel _packagePrice;
		private readonly StayChargeUnit _stayUnit;

		public DailyDetailsViewModel(DictionaryRegistry dictionaries, int order, DailyPricingInfo model, StayChargeUnit stayUnit, bool localCurrency)
		{
			_dictionaries = dictionaries;
			_order = order;
			_localCurrency = localCurrency;
			_stayUnit = stayUnit;
			this.UpdateModel(model);
		}

		public int Order
		{
			get
			{
				return this._order;
			}
		}

		public DateTime Date
		{
			get
			{
				// Which date of the range counts as the day's date depends on the stay charge unit
				// passed in.
				return base.Model.DateRange.GetEffectiveDate(_stayUnit);
			}
		}

		public bool ExtraStayDay
        {
			get
			{
				// Both extra range types count as extra stay days: extra days, and extra stay
				// beyond the reservation.
				return base.Model.DateRange.Type == StayDateRangeType.Extra ||
					   base.Model.DateRange.Type == StayDateRangeType.ExtraStayBeyondReservation;
			}
		}

		public MoneyViewModel Price
		{
			get
			{
				return _price ??
					(_price = new MoneyViewModel(_dictionaries, _localCurrency ? base.Model.LocalStayPrice : base.Model.StayPrice));
			}
		}

		public MoneyViewModel PackagePrice
		{
			get
			{
				return _packagePrice ??
					   (_packagePrice = new MoneyViewModel(_dictionaries,
						   _localCurrency ? base.Model.LocalPackagePrice : base.Model.PackagePrice));
			}
		}

		public long? RateId
		{
			get
			{
				return base.Model.RateId;
			}
		}

		public string RateVariantName
		{
			get
			{
				return base.Model.RateVariantName;
			}
		}

		public RateViewModel Rate
		{
			get
			{
				// Looked up in the rate dictionary on every read rather than cached. When RateId
				// is null, the lookup receives null as well.
				return this._dictionaries.Rate.Get(this.RateId);
			}
		}
	}
}
