/*
 * Wraps one Service record for display on a booking timeline. It resolves the record's service
 * item and variant from the dictionary registry, and builds its local price and included tax from
 * the model. Application type and count are editable and raise a change notification only when the
 * value actually changes. The parent timeline item is kept so the view can reach it.
 */
namespace Torvitro.HMS.Desktop.BookingModule.Booking.Timelines {
	using System;
	using System.Linq;
	using Torvitro.HMS.Entities;
	using Torvitro.HMS.Entities.Dictionaries;
	using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
	using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
	using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
	using Quirco.Common.Entities.Formulas;

	public sealed class BookingTimelineServiceItemViewModel : DictionariesAwareViewModel<Service>
	{
		#region Constructors (1)
		
		public BookingTimelineServiceItemViewModel(BookingTimelineItemViewModel timeline, Service model, DictionaryRegistry dictionaryRegistry) : base(dictionaryRegistry)
		{
			_timeline = timeline;

			UpdateModel(model);
		}

		#endregion

		#region Properties (8)

		public BookingTimelineItemViewModel Timeline
		{
			get
			{
				return _timeline;
			}
		}

		/// <summary>
		/// Flattens the variants of every service item and picks the one whose Id equals
		/// Model.ServiceItemVariantId. Single throws if no variant or more than one matches. The
		/// result is cached on first read, so a later change to the id is not reflected.
		/// </summary>
		public ServiceItemVariantViewModel ServiceItemVariant
		{
			get
			{
				return _serviceItemVariant
					   ?? (_serviceItemVariant =
						   Dictionaries.ServiceItem.SelectMany(si => si.ServiceVariants).Single(
							   si => si.Id == Model.ServiceItemVariantId));
			}
		}

		/// <summary>
		/// Finds the service item that owns the model's variant id. Single throws unless exactly
		/// one item contains it. Like the variant, it is cached after the first lookup.
		/// </summary>
		public ServiceItemViewModel ServiceItem
		{
			get
			{
				return _serviceItem
					   ?? (_serviceItem =
						   Dictionaries.ServiceItem.Single(
							   si => si.ServiceVariants.Any(sv => sv.Id == Model.ServiceItemVariantId)));
			}
		}

		/// <summary>
		/// Builds a new MoneyViewModel on every read from the model's local-currency amount and
		/// currency id.
		/// </summary>
		public MoneyViewModel LocalPrice
		{
			get
			{
				return new MoneyViewModel(Dictionaries, new Price(Model.LocalCurrencyAmount, Model.LocalCurrencyId));
			}
		}

		public decimal IncludedTaxAmount
		{
			get { return Model.GetIncludedTaxAmount(); }
		}

		public ServiceItemApplicationType ApplicationType
		{
			get
			{
				return Model.ApplicationType;
			}
			set
			{
				// Returning early here means assigning the current value raises no
				// PropertyChanged.
				if (Model.ApplicationType == value) return;

				Model.ApplicationType = value;

				OnPropertyChanged();
			}
		}

		public decimal Count
		{
			get
			{
				return Model.Count;
			}
			set
			{
				if (Model.Count == value) return;

				Model.Count = value;

				OnPropertyChanged();
			}
		}

		public string Notes
		{
			get { return Model.Notes; }
		}

		#endregion

		#region Fields (3)

		private readonly BookingTimelineItemViewModel _timeline;
		private ServiceItemVariantViewModel _serviceItemVariant;
		private ServiceItemViewModel _serviceItem;

		#endregion
	}
}
