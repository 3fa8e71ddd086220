/*
 * Wraps a GuestProfile entity for the clients module UI. Most properties read and write straight
 * through to base.Model and raise a change notification only when the value differs. Related
 * objects are built on first read and cached in private fields: the company profile, main profile,
 * folio, addresses, custom fields, visits and external IDs. The constructor loads the model
 * through UpdateModel and then resolves the main and company profile references through one
 * ModelMap, which the reference setters reuse later. Saving and reloading are handed to Parent and
 * ReloadDelegate. A folio update runs UpdateFolio, then UpdateModel, which pushes the folio into
 * the cached folio view model and registers it with the change tracker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Xpf.Grid;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.BL.Contracts.Security;
using Torvitro.HMS.Desktop.ClientsModule.Common;
using Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ExternalIds;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using System.Threading;
using System.Windows;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Common.Booking.GuestInfo;
using Torvitro.HMS.Desktop.Infrastructure.CustomFields;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Formulas;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.SimpleLocalizer;
using UserViewModel = Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.UserViewModel;

namespace Torvitro.HMS.Desktop.ClientsModule.GuestProfiles
{
	public sealed class GuestProfileViewModel : GuestInfoBaseViewModel<GuestProfile>, IProfileFolioOwnerViewModel,
		IFolioOwnerViewModel<FolioViewModel>,
		IChangesAware,
		IHasId,
		INavigationInfoProvider,
		INotifyPropertyChanged,
		IHasIcon,
		IHyperlinkUriAware,
		IHasCustomFieldValueCollection
    {
		private CompanyProfileViewModel _companyProfileViewModel;

		private FolioViewModel _folio;

		/// <summary>
		/// One map per profile view model; the constructor and both reference setters pass related
		/// entities through this same instance.
		/// </summary>
		private readonly ModelMap _modelMap;

		private NestedObservableCollection<CustomFieldValue, CustomFieldValueViewModel> _customFieldValues;

		/// <summary>
		/// Kept apart from the model: true means no manual discount is in use, false means the user
		/// has chosen manual mode even before a discount is picked.
		/// </summary>
		private bool _isAutomaticDiscount;

		public new ClientsModuleViewModelContext Context => (ClientsModuleViewModelContext)base.Context;

		public EditGuestProfileViewModel Parent;

		public GuestProfileViewModel(ClientsModuleViewModelContext context, GuestProfile model, bool isInEditMode)
		: base(context, context.ConfigurationProvider, isInEditMode)
		{
			_modelMap = new ModelMap();
			// The references resolved next are read from base.Model, so they follow this call.
			UpdateModel(model);
			_modelMap.ResolveReference(base.Model.MainProfile);
			_modelMap.ResolveReference(base.Model.CompanyProfile);
			// The profile starts in automatic mode exactly when ManualDiscount reads as null.
			_isAutomaticDiscount = ManualDiscount == null;
		}

		public bool IsAutomaticDiscount
		{
			get
			{
				return _isAutomaticDiscount;
			}
			set
			{
				if (_isAutomaticDiscount != value)
				{
					_isAutomaticDiscount = value;
					// Switching to automatic clears the manual discount through its setter, which
					// stamps the change date and user. Switching to manual leaves the discount
					// untouched until one is picked.
					if (_isAutomaticDiscount)
					{
						ManualDiscount = null;
					}
					OnPropertyChanged("IsAutomaticDiscount");
				}
			}
		}

		public string Source => base.Model.Source;

		public ModelMap ModelMap => _modelMap;

		public long? DiscountChangeUserId
		{
			get
			{
				return base.Model.DiscountChangeUserId;
			}
			set
			{
				if (base.Model.DiscountChangeUserId != value)
				{
					base.Model.DiscountChangeUserId = value;
					OnPropertyChanged("DiscountChangeUserId");
				}
			}
		}

		public UserViewModel DiscountChangeUser
		{
			get
			{
				return base.Dictionaries.User.Get(base.Model.DiscountChangeUserId);
			}
			set
			{
				// A null value always writes and notifies, even when the ID is already null.
				if (!(value != null) || base.Model.DiscountChangeUserId != value.Id)
				{
					base.Model.DiscountChangeUserId = value?.Model.Id;
					OnPropertyChanged("DiscountChangeUser");
				}
			}
		}

		public DateTime? DiscountChangeDate
		{
			get
			{
				return base.Model.DiscountChangeDate;
			}
			set
			{
				var discountChangeDate = base.Model.DiscountChangeDate;
				DateTime? nullable = value;
				// Equivalent to a nullable inequality: it writes when exactly one side has a
				// value, or when both have different values. Null to null is a no-op.
				if (!(discountChangeDate.HasValue == nullable.HasValue && (!discountChangeDate.HasValue || discountChangeDate.GetValueOrDefault() == nullable.GetValueOrDefault())))
				{
					base.Model.DiscountChangeDate = value;
					OnPropertyChanged("DiscountChangeDate");
				}
			}
		}

		public long? AutomaticDiscountId
		{
			get
			{
				return base.Model.AutomaticDiscountId;
			}
			set
			{
				if (base.Model.AutomaticDiscountId != value)
				{
					base.Model.AutomaticDiscountId = value;
					OnPropertyChanged("AutomaticDiscountId");
				}
			}
		}

		public DiscountViewModel AutomaticDiscount
		{
			get
			{
				return base.Dictionaries.Discount.Get(base.Model.AutomaticDiscountId);
			}
			set
			{
				// As with DiscountChangeUser, a null value always writes and notifies.
				if (value == null || base.Model.AutomaticDiscountId != value.Id)
				{
					base.Model.AutomaticDiscountId = value?.Model.Id;
					OnPropertyChanged("AutomaticDiscount");
				}
			}
		}

		public long? ManualDiscountId
		{
			get
			{
				return base.Model.ManualDiscountId;
			}
			set
			{
				if (base.Model.ManualDiscountId != value)
				{
					base.Model.ManualDiscountId = value;
					OnPropertyChanged("ManualDiscountId");
				}
			}
		}

		public DiscountViewModel ManualDiscount
		{
			get
			{
				return base.Dictionaries.Discount.Get(base.Model.ManualDiscountId);
			}
			set
			{
				// Skips when the same discount is picked again (ID 5 to a discount with ID 5), and
				// skips null to null. For example, 5 to null passes, clears the ID and stamps the
				// change.
				if ((value == null || base.Model.ManualDiscountId != value.Id) && (value != null || base.Model.ManualDiscountId.HasValue))
				{
					base.Model.ManualDiscountId = value?.Model.Id;
					// Local time of this machine.
					DiscountChangeDate = DateTime.Now;
					// Every real manual discount change records who made it and when; this cast
					// assumes the thread principal is a TorvitroPrincipal.
					DiscountChangeUserId = ((TorvitroPrincipal)Thread.CurrentPrincipal).UserProfile.UserId;
					// Only ManualDiscount is raised here. The date and user setters raise their
					// own notifications, and ManualDiscountId is not raised.
					OnPropertyChanged("ManualDiscount");
				}
			}
		}

		private MoneyViewModel _balance;

		public MoneyViewModel Balance
		{
			get
			{
				// Computed once from the folio's local-currency balance and then kept. While there
				// is no folio it returns null and tries again on the next read.
				if (_balance == null)
				{
					if (base.Model.Folio != null)
					{
						// A folio without its own currency falls back to the current property's
						// local currency.
						var localCurrencyId = base.Model.Folio.LocalCurrencyId ?? Context.CurrentProperty.LocalCurrencyId;
                            return _balance = new MoneyViewModel(base.Dictionaries, new Price(base.Model.Folio.LocalCurrencyBalance, localCurrencyId));

                    }
				}
				return _balance;
			}
		}

		[ChildViewModel]
		public NestedObservableCollection<CustomFieldValue, CustomFieldValueViewModel> CustomFieldValues
		{
			get
			{
				// Stays null while the model has no custom field list, unlike GuestAddresses,
				// which creates one.
				if (_customFieldValues == null && base.Model.CustomFieldValues != null)
				{
					_customFieldValues = new NestedObservableCollection<CustomFieldValue, CustomFieldValueViewModel>(base.Model.CustomFieldValues, (CustomFieldValue cfv) => new CustomFieldValueViewModel(cfv, base.Dictionaries), () => new CustomFieldValue());
					// Sorted by SortOrder once, when the wrapper is first built.
					_customFieldValues.Sort((CustomFieldValueViewModel a) => a.SortOrder);
				}

				return _customFieldValues;
			}
		}

		private HyperlinkElement _hyperlink;

		public HyperlinkElement Hyperlink
		{
			get
			{
				// Built only for profiles marked with a main profile. It links to that main
				// profile and is labelled with DuplicateText as it reads at creation, then cached.
				if (_hyperlink == null)
				{
					if (Model.MainProfileId != null)
					{
						_hyperlink = new HyperlinkElement(new HyperlinkUri(HyperlinkGenerator.OpenGuestProfile(Model.MainProfileId.Value)),DuplicateText);
					}
				}

				return _hyperlink;
			}
		}

		public string GenericNo
		{
			get
			{
				return base.Model.GenericNo;
			}
			set
			{
				if (!(base.Model.GenericNo != value))
				{
					return;
				}
				base.Model.GenericNo = value;
				OnPropertyChanged("GenericNo");
			}
		}

		/// <summary>
		/// For GenericNo "12" this gives "12 - &lt;full name&gt; (profile balance:
		/// &lt;Balance&gt;)". The balance part is empty while there is no folio.
		/// </summary>
		public string ProfileInfoString => $"{GenericNo} - {base.FullName} ({SimpleLocalizerMixin.Loc("profile balance")}: {Balance})";

		/// <summary>
		/// Zero stands for "no folio".
		/// </summary>
		public long FolioId => base.Model.FolioId ?? 0;

		public CompanyProfileViewModel CompanyProfileViewModel
		{
			get
			{
				if (_companyProfileViewModel == null && base.Model.CompanyProfile != null)
				{
					// Created in view mode (isInEditMode false).
					_companyProfileViewModel = new CompanyProfileViewModel(Context, base.Model.CompanyProfile, false);
				}

				return _companyProfileViewModel;
			}
			set
			{
				if (_companyProfileViewModel == value)
				{
					return;
				}

				// The ID and the entity reference are updated together so the model never points
				// at two different companies.
				_companyProfileViewModel = value;
				base.Model.CompanyProfileId = ((value == null) ? null : new long?(value.Model.Id));
				base.Model.CompanyProfile = ((value == null) ? null : _modelMap.ResolveReference(value.Model));
				OnPropertyChanged("CompanyProfileViewModel");
			}
		}

		public UserViewModel ProfileManager
		{
			get
			{
				if (base.Model.Folio == null)
				{
					return null;
				}
				return base.Dictionaries.User.Get(base.Model.Folio.ManagerUserId);
			}
			set
			{
				// Without a folio there is no manager to set, matching the getter's null.
				if (base.Model.Folio == null)
				{
					return;
				}
				// A null value always clears the manager ID.
				if (value == null || base.Model.Folio.ManagerUserId != value.Id)
				{
					base.Model.Folio.ManagerUserId = ((value == null) ? null : new long?(value.Model.Id));
					OnPropertyChanged("ProfileManager");
				}
			}
		}

		public long? MainProfileId
		{
			get
			{
				return base.Model.MainProfileId;
			}
			set
			{
				if (base.Model.MainProfileId != value)
				{
					base.Model.MainProfileId = value;
					OnPropertyChanged("MainProfileId");
				}
			}
		}

		private GuestProfileViewModel _mainGuestProfileViewModel;

		public GuestProfileViewModel MainGuestProfileViewModel
		{
			get
			{
				if (_mainGuestProfileViewModel == null && base.Model.MainProfile != null)
				{
					// Each main profile gets its own view model in view mode, and its own main
					// profile is built only if that is read in turn.
					_mainGuestProfileViewModel = new GuestProfileViewModel(Context, base.Model.MainProfile, false);
				}

				return _mainGuestProfileViewModel;
			}
			set
			{
				if (_mainGuestProfileViewModel == value)
				{
					return;
				}

				_mainGuestProfileViewModel = value;
				base.Model.MainProfileId = ((value == null) ? null : new long?(value.Model.Id));
				base.Model.MainProfile = ((value == null) ? null : _modelMap.ResolveReference(value.Model));
				OnPropertyChanged("MainGuestProfileViewModel");
				// DuplicateText is derived from the main profile, so it is raised too. The cached
				// Hyperlink is not rebuilt.
				OnPropertyChanged("DuplicateText");
			}
		}

		public FolioViewModel Folio
		{
			get
			{
				if (_folio == null && base.Model.Folio != null)
				{
					// The folio view model receives this profile as its owner.
					_folio = new GuestProfileFolioViewModel(this, base.Model.Folio, Context);
				}
				return _folio;
			}
		}

		public string DuplicateText
		{
			// With no main profile this reads "Duplicate: " followed by nothing.
			get { return SimpleLocalizerMixin.Loc("Duplicate") + ": " + ((MainGuestProfileViewModel == null) ?  String.Empty : MainGuestProfileViewModel.FullName); }
		}

		public bool? IsDuplicate
		{
			get
			{
				return base.Model.IsDuplicate;
			}
			set
			{
				if (base.Model.IsDuplicate != value)
				{
					base.Model.IsDuplicate = value;
					OnPropertyChanged("IsDuplicate");
				}
			}
		}

		public bool IsNew => base.Model.IsNew;

		public string Fax
		{
			get
			{
				return base.Model.Fax;
			}
			set
			{
				if (base.Model.Fax != value)
				{
					base.Model.Fax = value;
					OnPropertyChanged("Fax");
				}
			}
		}

		public string Status
		{
			get
			{
				return base.Model.Status;
			}
			set
			{
				if (base.Model.Status != value)
				{
					base.Model.Status = value;
					OnPropertyChanged("Status");
				}
			}
		}

		public string StatusString
		{
			get
			{
				if (!string.IsNullOrEmpty(Status))
				{
					// A non-empty status is parsed through EntityEnum to get its display name.
					// Null or empty gives an empty string.
					return EntityEnum<ProfileStatus>.Parse(Status).Name;
				}
				return string.Empty;
			}
		}

		public long? DefaultRateId
		{
			get
			{
				return base.Model.DefaultRateId;
			}
			set
			{
				if (base.Model.DefaultRateId != value)
				{
					base.Model.DefaultRateId = value;
					OnPropertyChanged("DefaultRateId");
				}
			}
		}

		public RateViewModel DefaultRate
		{
			get
			{
				return base.Dictionaries.Rate.Get(base.Model.DefaultRateId);
			}
			set
			{
				if (value == null || base.Model.DefaultRateId != value.Id)
				{
					base.Model.DefaultRateId = value?.Model.Id;
					OnPropertyChanged("DefaultRate");
				}
			}
		}

		private NestedObservableCollection<GuestAddress, GuestAddressViewModel> _guestAddresses;

		[ChildViewModel]
		public NestedObservableCollection<GuestAddress, GuestAddressViewModel> GuestAddresses
		{
			get
			{
				if (_guestAddresses == null)
				{
					// Creates the list on the model so addresses added through the wrapper end up
					// in the entity.
					if (base.Model.GuestAddresses == null)
					{
						base.Model.GuestAddresses = new List<GuestAddress>();
					}
					_guestAddresses = new NestedObservableCollection<GuestAddress, GuestAddressViewModel>(base.Model.GuestAddresses, (GuestAddress model) => new GuestAddressViewModel(model), () => new GuestAddress());
				}

				return _guestAddresses;
			}
		}

		public long PropertyId => Context.CurrentProperty.Id;

		IHasFolio IFolioOwnerViewModel<FolioViewModel>.Model => base.Model;

		void IFolioOwnerViewModel<FolioViewModel>.UpdateModel(IHasFolio model)
		{
			// Any IHasFolio that is not a GuestProfile throws InvalidCastException here.
			UpdateModel((GuestProfile)model);
		}

		public void SaveModel(bool keepCardOpen = false, Action successCallback = null)
		{
			// Without a Parent nothing is saved and successCallback is never invoked.
			Parent?.SaveModel(keepCardOpen, successCallback);
		}

		public void UpdateFolio(Folio folio)
		{
			base.Model.Folio = folio;

			// Pockets whose payer compares equal to this profile are re-pointed to this exact
			// model instance, so both share one object.
			foreach (var pocket in base.Model.Folio.Pockets)
			{
				if (pocket.PayerAccount != null && pocket.PayerAccount.Equals(base.Model))
				{
					pocket.PayerAccount = base.Model;
				}
			}

			// Flags unsaved changes, then reruns UpdateModel so the folio view model picks up the
			// new folio.
			HasChanges = true;
			UpdateModel(base.Model);
		}

		public event EventHandler Saved;

		public override void UpdateModel(GuestProfile newModel)
		{
			base.UpdateModel(newModel);

			if (newModel.Folio != null)
			{
				// Reading Folio creates the folio view model if it does not exist yet, before the
				// new folio is pushed into it.
				Folio.UpdateModel(newModel.Folio);
				ChangesAndErrorsTracker.AddObjects(Folio);
			}
		}

		/// <summary>
		/// For GenericNo "12" this gives "№12 - " followed by the name with initials.
		/// </summary>
		public string DisplayName => string.Format("№{0} - {1}", GenericNo, base.Model.GetNameWithInitials());

		public AccountType ProfileAccountType => EntityEnum<AccountType>.Parse(base.Model.AccountType);

		public string Description => DisplayName;

		public bool IsActiveOnUi => false;

		public string Icon => "\uf007";

		private HyperlinkUri _hyperlinkUri;

		[UiAspect]
		public List<GuestVisitDtoViewModel> GuestVisits
		{
			get
			{
				// The first read returns an empty list. For a saved profile it also starts a
				// background load, whose callback replaces the list through the setter so bindings
				// refresh. New profiles never load visits.
				if (_guestVisits == null)
				{
					_guestVisits = new List<GuestVisitDtoViewModel>();
					if (!Model.IsNew)
					{
						Context.TaskManager.Execute(
							new Operation<List<GuestVisitDto>>(
								SimpleLocalizerMixin.Loc("Loading a summary of visits"), Context.ClientService.GetGuestVisitsAsync(Id), false),
							OnGuestVisitsLoaded);
					}
				}
				return _guestVisits;
			}
			set
			{
				if (_guestVisits == value)
			{
				return;
			}

				_guestVisits = value;
				OnPropertyChanged("GuestVisits");
			}
		}

		private void OnGuestVisitsLoaded(List<GuestVisitDto> visits)
		{
			// Visit view models are built with null for their second constructor argument.
			GuestVisits = new List<GuestVisitDtoViewModel>(visits.Select(cc => new GuestVisitDtoViewModel(cc, null, Context.Dictionaries)));
		}

		public HyperlinkUri HyperlinkUri
		{
			get
			{
				// A URI exists only for saved profiles with an empty Source; all others get null.
				if (!base.Model.IsNew && string.IsNullOrEmpty(base.Model.Source))
				{
					return _hyperlinkUri ?? (_hyperlinkUri = new HyperlinkUri(HyperlinkGenerator.OpenGuestProfile(Model.Id)));
				}

				return null;
			}
		}

		private List<GuestVisitDtoViewModel> _guestVisits;

		public override string ToString()
		{
			return base.FullName;
		}

		public bool OnError(Operation operation, Exception ex)
		{
			// Whatever the context's exception handler returns is passed back to the operation.
			return Context.ExceptionHandler(ex);
		}

		public Action<bool> ReloadDelegate { get; set; }

		public void ReloadModel(bool force)
		{
			// Does nothing until a ReloadDelegate is assigned.
			ReloadDelegate?.Invoke(force);
		}

		public string GetRecipientEmail()
		{
			return base.Email;
		}

		public string VehicleInfo
		{
			get
			{
				return base.Model.VehicleInfo;
			}
			set
			{
				if (base.Model.VehicleInfo != value)
				{
					base.Model.VehicleInfo = value;
					OnPropertyChanged("VehicleInfo");
				}
			}
		}

		private ExternalIdsViewModel _externalIds;


		/// <summary>
		/// Null when the model or its external ID list is missing or empty. Otherwise the wrapper
		/// is created once and cached.
		/// </summary>
		public ExternalIdsViewModel ExternalIds =>
			Model?.ExternalIds?.Count > 0
				? _externalIds ?? (_externalIds = new ExternalIdsViewModel(base.Model.ExternalIds))
				: null;

		/// <summary>
		/// Explicit interface members map to the base Id and Title.
		/// </summary>
		long IHasId.Id => base.Id;
		string INavigationInfoProvider.Title => Title;
	}
}
