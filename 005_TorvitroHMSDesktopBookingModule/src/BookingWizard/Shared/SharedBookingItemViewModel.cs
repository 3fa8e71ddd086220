/*
 * A view model that exposes one shared booking item for editing: guest name, stay dates, rate,
 * packages, discount, guest class, extra-bed flag and guest profile. Dates are stored on the model
 * as offsets from the stay's date range held by _stayInfo, and the getters add the offset back.
 * Most setters that change pricing inputs write the model, raise a property change and publish
 * SharedBookingItemParamsChangedEvent with the model's layout. Edits made through the Layout
 * wrapper publish BookingRateParamsChangedEvent instead. Nothing here computes Price or Fraction;
 * they only hold what is assigned through their setters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Booking.Services;
using Torvitro.HMS.BL.Contracts.Booking.Shared;
using Torvitro.HMS.Desktop.ClientsModule;
using Torvitro.HMS.Desktop.ClientsModule.GuestProfiles;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Common.Booking.BookingStay;
using Torvitro.HMS.Desktop.Common.Booking.BookingStay.Controls;
using Torvitro.HMS.Desktop.Common.Booking.Events;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Entities.Shared;
using Prism.Events;
using Quirco.Common.Entities.Formulas;
using Quirco.Common.Entities.Permissions;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Infrastructure.Security;
using Quirco.Common.Mvvm.Confirmations;
using Quirco.Common.Mvvm.Operations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule.BookingWizard.Shared
{
    /// <summary>
    /// Implements INotifyableOperationsStepsBuilder so it can pass itself as the steps builder to
    /// the operations manager in CreateGuestProfile.
    /// </summary>
    public class SharedBookingItemViewModel : ContextAwareViewModel<SharedBookingItem>,INotifyableOperationsStepsBuilder
    {
        private LayoutViewModel _layout;
        private readonly BookingModuleViewModelContext _context;
        private readonly BookingStayInfoViewModel _stayInfo;
        private readonly IEventAggregator _eventAggregator;
        private Fraction _fraction;
        private Price? _price;
        private MoneyViewModel _priceViewModel;
        private ClientsModuleAutoCompleteBoxRegistry _clientsModuleAutoCompleteBoxRegistry;
		private GuestProfileViewModel _guestProfileViewModel;
		private Action<string> _createGuestProfile;

        /// <summary>
        /// The Model-based members below read the item passed to UpdateModel, so that call must
        /// stay in the constructor.
        /// </summary>
        public SharedBookingItemViewModel(BookingModuleViewModelContext context, SharedBookingItem item, BookingStayInfoViewModel stayInfo, IEventAggregator eventAggregator)
            : base(context)
        {
            _context = context;
            _stayInfo = stayInfo;
            _eventAggregator = eventAggregator;
            UpdateModel(item);
        }

        public string GuestName
        {
            get { return Model.GuestName; }
            set
            {
                if (Model.GuestName == value)
                    return;

                Model.GuestName = value;
                OnPropertyChanged("GuestName");
            }
        }

        public DateTime DateFrom
        {
            // The model keeps only an offset. For example, a stay starting on the 10th with an
            // offset of one day shows the 11th.
            get { return _stayInfo.DateRange.DateFrom + Model.DateFromDifference; }
            set
            {
                if (_stayInfo.DateRange.DateFrom + Model.DateFromDifference == value)
                    return;

                // Picking the 9th for a stay that starts on the 10th stores an offset of minus one
                // day. The dates then follow the stay range if it moves.
                Model.DateFromDifference = value - _stayInfo.DateRange.DateFrom;
                OnPropertyChanged("DateFrom");

                _eventAggregator.GetEvent<SharedBookingItemParamsChangedEvent>().Publish(Model.Layout);
            }
        }

        public DateTime DateTo
        {
            // Same scheme as DateFrom, but the offset is measured from the stay's end date.
            get { return _stayInfo.DateRange.DateTo + Model.DateToDifference; }
            set
            {
                if (_stayInfo.DateRange.DateTo + Model.DateToDifference == value)
                    return;

                Model.DateToDifference = value - _stayInfo.DateRange.DateTo;
                OnPropertyChanged("DateTo");

                _eventAggregator.GetEvent<SharedBookingItemParamsChangedEvent>().Publish(Model.Layout);
            }
        }

        public RateViewModel Rate
        {
            get { return Dictionaries.Rate.Get(Model.RateId); }
            set
            {
                // A null rate resets the id to 0 and drops the package list.
                if (value == null)
                {
                    Model.RateId = 0;
                    Model.Packages = null;

                    return;
                }

                if (Model.RateId == value.Id)
                    return;

                Model.RateId = value.Id;
                // Packages are chosen from the rate's applicable packages, so the old selection is
                // dropped whenever the rate changes.
                Model.Packages = null;
                OnPropertyChanged("Rate");

                _eventAggregator.GetEvent<SharedBookingItemParamsChangedEvent>().Publish(Model.Layout);
            }
        }
        
        [AffectedByProperties("Rate")]
        public List<PackageViewModel> AvailableItems
        {
            get
            {
                var rate = Rate;
                if (rate == null)
                    return null;

                // Offers only packages that are active and have no deletion date. Returns null
                // when there is no rate or the rate has no package list.
                var view = rate.ApplicablePackages;
                if (view == null)
                    return null;

                return view.Where(p => !p.Package.DeletedDate.HasValue && p.Package.IsActive).Select(x => x.Package).ToList();
            }
        }

        public List<object> Packages
        {
            get
            {
                var list = Model.Packages;
                if (list == null)
                    return null;

                // Hides soft-deleted entries and maps each remaining package id to its dictionary
                // view model.
                return list.Where(p => !p.IsDeleted).Select(x => Dictionaries.Package.Get(x.PackageId)).Cast<object>().ToList();
            }
            set
            {
                bool modified = false;

                if (value != null)
                {
                    if(Model.Packages == null)
                        Model.Packages = new List<BookingPackageModel>();

                    // Every item in value must be a PackageViewModel, because Cast throws on any
                    // other type. This line collects the entries whose id is no longer selected.
                    var removeItems = Model.Packages.Where(p => value.Cast<PackageViewModel>().All(v => v.Id != p.PackageId)).ToList();

                    foreach (var removeItem in removeItems)
                    {
                        // Default entries are kept but flagged as deleted, while other entries are
                        // removed. For example, a model of {A default, B} set to {C} becomes {A
                        // deleted, C}, and the getter then shows only C.
                        if (removeItem.IsDefault)
                            removeItem.IsDeleted = true;
                        else
                            Model.Packages.Remove(removeItem);

                        modified = true;
                    }

                    foreach (PackageViewModel pack in value)
                    {
                        var existing = Model.Packages.FirstOrDefault(p => p.PackageId == pack.Id);
                        if (existing == null)
                        {
                            Model.Packages.Add(new BookingPackageModel(pack.Id));
                            modified = true;
                        }
                        else if (existing.IsDeleted)
                        {
                            existing.IsDeleted = false;
                            modified = true;
                        }
                    }
                }
                else if (Model.Packages != null)
                {
                    // A null selection removes every non-default entry and leaves default entries
                    // unchanged. This branch always counts as a modification, even when nothing
                    // was removed.
                    foreach (var pack in Model.Packages.Where(p => !p.IsDefault))
                    {
                        pack.IsDeleted = true;
                    }

                    Model.Packages.RemoveAll(p => !p.IsDefault);

                    modified = true;
                }
                else if (Model.Packages == null)
                    return;

                // Unchanged selections raise no notification and publish no event.
                if (!modified)
                    return;

                OnPropertyChanged("Packages");

                _eventAggregator.GetEvent<SharedBookingItemParamsChangedEvent>().Publish(Model.Layout);
            }
        }

        public string PackagesStr
        {
            // Joins the visible package codes with commas. For example, codes A and B give "A,B".
            // Returns an empty string when the model has no package list.
            get { return Packages != null ? string.Join(",", Packages.Cast<PackageViewModel>().Select(x => x.Code)) : ""; }
        }

        public DiscountViewModel Discount
        {
            get
            {
                return Dictionaries.Discount.Get(Model.DiscountId);
            }
            set
            {
                // A null value clears the discount id, because value?.Id is null.
                if (Model.DiscountId == value?.Id)
                    return;

                Model.DiscountId = value?.Id;
                OnPropertyChanged("Discount");

                _eventAggregator.GetEvent<SharedBookingItemParamsChangedEvent>().Publish(Model.Layout);
            }
        }

        public LayoutViewModel Layout
        {
            get
            {
                // Built once and cached, wrapping Model.Layout. Its callback publishes
                // BookingRateParamsChangedEvent.
                return _layout ?? (_layout = new LayoutViewModel(Dictionaries, Model.Layout, () => _eventAggregator.GetEvent<BookingRateParamsChangedEvent>().Publish(Model.Layout)));
            }
        }

        public Fraction Fraction
        {
            get { return _fraction; }
            set
            {
                // Compares by reference, so an equal but distinct Fraction instance still raises a
                // change.
                if (ReferenceEquals(_fraction, value))
                    return;

                _fraction = value;

                OnPropertyChanged("Fraction");
            }
        }

        public Price? Price
        {
            get { return _price; }
            set
            {
                // Always notifies, then clears PriceViewModel so the next read rebuilds it from
                // the new price.
                _price = value;

                OnPropertyChanged("Price");

                PriceViewModel = null;
            }
        }

        public MoneyViewModel PriceViewModel
        {
            // Created lazily from the current _price and cached until the Price setter resets it.
            get { return _priceViewModel ?? (_priceViewModel = new MoneyViewModel(Dictionaries, _price)); }
            set
            {
                _priceViewModel = value;

                OnPropertyChanged("PriceViewModel");
            }
        }

        [AffectedByProperties("GuestClassType")]
        public GuestClassViewModel GuestClass
        {
            get
            {
                // Looks up the property's guest class that matches the layout's current type. If
                // none matches, it falls back to a new adult class that settles on the main place.
                var gc = _context.CurrentProperty.GuestClasses.FirstOrDefault(x => x.GuestClassType == GuestClassType);

                if (gc == null)
                    gc = new GuestClassViewModel(new GuestClass()
                    {
                        GuestClassType = GuestClassType.Adult,
                        DoSettleOnMainPlace = true
                    }, _context);

                return gc;
            }
        }

        public GuestClassType GuestClassType
        {
            get
            {
                return Layout.SelectedGuestClassType;
            }
            set
            {
                // The type must be stored first, because GuestClass reads it when deriving the
                // extra-bed flag on the next line.
                Layout.SelectedGuestClassType = value;
                PutOnExtraBed = !GuestClass.DoSettlementOnMainPlace;
                // Raises the change and publishes the event even when the same type is assigned
                // again.
                OnPropertyChanged("GuestClassType");

                _eventAggregator.GetEvent<SharedBookingItemParamsChangedEvent>().Publish(Model.Layout);
            }
        }

        public bool PutOnExtraBed
        {
            get
            {
                return Layout.PutOnExtraBed;
            }
            set
            {
                // Stored on the layout only. Unlike the other inputs, this setter publishes no
                // params-changed event.
                Layout.PutOnExtraBed = value;
                OnPropertyChanged("PutOnExtraBed");
            }
        }

        public List<DictionaryEnumItem<GuestClassType, string>> ActiveGuestClasses
        {
            get
            {
                // Adult is always the first item, followed by each active guest class from the
                // dictionary in dictionary order.
                var guestClasses =
                    new List<DictionaryEnumItem<GuestClassType, string>>
                        {new DictionaryEnumItem<GuestClassType, string>(GuestClassType.Adult, "Взрослые".Loc())};
                foreach (var item in Context.Dictionaries.GuestClass.Where(x => x.IsActive))
                {
                    guestClasses.Add(new DictionaryEnumItem<GuestClassType, string>(item.GuestClassType, item.Name));
                }
                return guestClasses;
            }
        }

        public ClientsModuleAutoCompleteBoxRegistry ClientsModuleAutoCompleteBoxRegistry
        {
            // Created on first use from the client-module context and then reused.
            get { return _clientsModuleAutoCompleteBoxRegistry ?? (_clientsModuleAutoCompleteBoxRegistry = new ClientsModuleAutoCompleteBoxRegistry(_context.ToClientModuleContext())); }
        }

		public GuestProfileViewModel GuestProfileViewModel
		{
			get
			{	
				return _guestProfileViewModel;
			}
			set
			{
				_guestProfileViewModel = value;
				// Clearing the profile also clears the profile id. The discount follows the
				// profile's manual discount, or is cleared when there is none, and the Discount
				// setter publishes the event when the value changes.
				Model.GuestProfileId = value?.Id;

				Discount = value?.ManualDiscountId == null ? null : Dictionaries.Discount.Get(value.ManualDiscountId.Value);
				OnPropertyChanged("GuestProfileViewModel");
			}
		}

		//проверяет, есть ли право на создание нового профиля
		public bool CanCreateNewGuestProfile
		{
			get
			{
				// The current principal must be a QuircoPrincipal, or the cast throws. Only an
				// explicit Granted result returns true.
				return
					((QuircoPrincipal)_context.SecurityContext.CurrentPrincipal).CheckPermission(
						TorvitroPermission.Clients_Module_GuestProfileCreate) == PermissionEvaluationResult.Granted;
			}
		}

		//создает экземпляр профилея гостя
		public Action<string> CreateGuestProfile
		{
			get
			{
				// The delegate is built once and cached. cn is the full name supplied by the
				// caller, and it is set on a new profile with Open status.
				return _createGuestProfile ?? (_createGuestProfile = cn =>
				{
					//создаем профиль в общем случае
					var profile = new GuestProfile() {Status = ProfileStatus.Open};
					profile.SetFullName(cn);

					// Passes this as the steps builder, so notifications raised during the save
					// get their steps from GetStep.
					new NotifyableOperationsManager<GuestProfile, BL.Contracts.GuestProfileSaveRequest>(Context.TaskManager,
						Context.ModalDialogService, null, this)
						.ExecuteConfirmableOperation(
							c =>
							{
								// Reuses the request carried in c.Payload when there is one,
								// otherwise builds a request for the new profile. In both cases
								// the container is set to c.
								var request = c.Payload ?? new BL.Contracts.GuestProfileSaveRequest(true, false, c) {GuestProfile = profile};
								request.Container = c;
								return new Operation<GuestProfile>("Creating a guest profile".Loc(),
									_context.ClientService.SaveGuestProfileAsync(request), false);
							}, CreateGuestProfileComplete, Context.ExceptionHandler);
				});
			}
		}

		//обработка сохраниения профиля
		private void CreateGuestProfileComplete(GuestProfile obj)
		{
			// Assigns through the GuestProfileViewModel setter, so the new profile's id and manual
			// discount reach the model.
			GuestProfileViewModel = new GuestProfileViewModel(_context.ToClientModuleContext(), obj, false);
		}

		public NotificationsWizardStepViewModel GetStep(Notification notification, NotificationContainer notificationContainer, object extraData = null)
		{
			// Ignores the notification container's extra data and builds the step with the
			// client-module steps builder and this context.
			return new ClientsModuleStepsBuilder().GetStep(notification, notificationContainer, _context);
		}

		/// <summary>
		/// Syncs the model's packages with the given list, which is treated as the default set. New
		/// entries are marked IsDefault, soft-deleted entries are not revived, and a null list
		/// drops the whole model list. Only a property change is raised; no params-changed event is
		/// published.
		/// </summary>
		public void UpdatePackages(ICollection<PackageViewModel> packageList)
		{
			bool modified = false;

			if (packageList != null)
			{
				if (Model.Packages == null)
					Model.Packages = new List<BookingPackageModel>();

				// As in the Packages setter, default entries that are missing from the list are
				// soft-deleted and other entries are removed.
				var removeItems = Model.Packages.Where(p => packageList.All(v => v.Id != p.PackageId)).ToList();

				foreach (var removeItem in removeItems)
				{
					if (removeItem.IsDefault)
						removeItem.IsDeleted = true;
					else
						Model.Packages.Remove(removeItem);

					modified = true;
				}

				foreach (PackageViewModel pack in packageList)
				{
					if (!Model.Packages.Any(p => p.PackageId == pack.Id))
					{
						// For example, a model of {A} updated with {A, B} adds B as a default
						// package and leaves A untouched.
						Model.Packages.Add(new BookingPackageModel(pack.Id) {IsDefault = true});
						modified = true;
					}
				}
			}
			else if (Model.Packages != null)
			{
				// Unlike the Packages setter, null discards default entries as well, by dropping
				// the entire list.
				Model.Packages = null;
				modified = true;
			}
			else if (Model.Packages == null)
				return;

			if (!modified)
				return;

			OnPropertyChanged("Packages");
		}
    }
}
