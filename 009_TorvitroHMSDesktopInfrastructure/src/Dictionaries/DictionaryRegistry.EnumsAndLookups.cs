/*
 * Serves enum-based lookup lists and entity dictionaries to the desktop UI as part of the partial
 * DictionaryRegistry view model. Most enum lists are built by
 * DictionaryRegistryHelper.GetEnumValuePairs on first read and cached in a backing field. Plain
 * enum collections come straight from EntityEnum<T>.AllValues. GetAll, GetById and GetByCode find
 * entity dictionaries by the type's full name: Room goes through the Room view-model collection,
 * other types through _allDictionaries, and GetById falls back to InfrastructureService for two
 * types. Each DictionaryViewModel property is created lazily, and its Update method replaces that
 * dictionary's items.
 */
namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Globalization;
	using System.Linq;

	using Quirco.Common.Entities;
	using Quirco.Common.Entities.Formulas;
	using Quirco.Common.Mvvm.ViewModels;
	using Quirco.SimpleLocalizer;
	using Dictionaries = Entities.Dictionaries;
	using Torvitro.HMS.BL.Contracts;
	using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
	using Torvitro.HMS.Desktop.Infrastructure.ViewModels.ChangeLog;

	public partial class DictionaryRegistry : ViewModel, IDictionaryRegistry
	{
		/// <summary>
		/// The first read builds the list and stores it in _taxPostingType, and later reads return
		/// that same List instance. A caller that adds to or removes from the returned list
		/// therefore changes what every later reader sees. The other cached enum properties in this
		/// file follow the same pattern.
		/// </summary>
		public List<DictionaryEnumItem<Dictionaries.TaxPostingType, string>> TaxPostingType
		{
			get
			{
				return _taxPostingType ?? (_taxPostingType = DictionaryRegistryHelper.GetEnumValuePairs<Dictionaries.TaxPostingType>());
			}
		}

		public List<DictionaryEnumItem<Shared.GuaranteeType, string>> GuaranteeType
		{
			get
			{
				return _guaranteeType ?? (_guaranteeType = DictionaryRegistryHelper.GetEnumValuePairs<Shared.GuaranteeType>());
			}
		}

		public List<DictionaryEnumItem<Shared.GuaranteeAmountUnit, string>> GuaranteeAmount
		{
			get
			{
				return _guaranteeAmount ?? (_guaranteeAmount = DictionaryRegistryHelper.GetEnumValuePairs<Shared.GuaranteeAmountUnit>());
			}
		}

		public List<DictionaryEnumItem<Dictionaries.PrintableFormDtoType, string>> PrintableFormDtoType
		{
			get
			{
				return _printableFormDtoType ?? (_printableFormDtoType = DictionaryRegistryHelper.GetEnumValuePairs<Dictionaries.PrintableFormDtoType>());
			}
		}

		public List<DictionaryEnumItem<Dictionaries.DiscountUnit, string>> DiscountUnit
		{
			get
			{
				return _discountUnit ?? (_discountUnit = DictionaryRegistryHelper.GetEnumValuePairs<Dictionaries.DiscountUnit>());
			}
		}

		public List<DictionaryEnumItem<Dictionaries.VisaKind, string>> VisaKind
		{
			get { return _visaKind ?? (_visaKind = DictionaryRegistryHelper.GetEnumValuePairs<Dictionaries.VisaKind>()); }
		}

		/// <summary>
		/// Not cached here: each read returns whatever EntityEnum&lt;StayChargeUnit&gt;.AllValues
		/// holds.
		/// </summary>
		public ICollection<Dictionaries.StayChargeUnit> StayChargeUnit
		{
			get { return EntityEnum<Dictionaries.StayChargeUnit>.AllValues; }
		}

		/// <summary>
		/// Recomputed and returned as a new list on every read. A unit is kept only if at least one
		/// entry in Rate is active, has no DeletedDate and uses that unit. For example, if unit A
		/// is used by an active rate and unit B only by a deleted rate, the result is [A].
		/// </summary>
		public ICollection<Dictionaries.StayChargeUnit> ApplicableStayChargeUnits
		{
			get
			{
				return StayChargeUnit
					.Where(scu => Rate.Any(r => r.IsActive && !r.DeletedDate.HasValue && r.StayChargeUnit == scu))
					.ToList();
			}
		}

		public List<DictionaryEnumItem<Dictionaries.GuestClassType, string>> GuestClassType
		{
			get
			{
				return _guestClassType ?? (_guestClassType = DictionaryRegistryHelper.GetEnumValuePairs<Dictionaries.GuestClassType>());
			}
		}

		public List<DictionaryEnumItem<Dictionaries.StandardFolioPocketPayer, string>> FolioPocketPayerType
		{
			get
			{
				return _folioPocketPayerType ?? (_folioPocketPayerType = DictionaryRegistryHelper.GetEnumValuePairs<Dictionaries.StandardFolioPocketPayer>());
			}
		}

		public List<DictionaryEnumItem<Entities.PropertyAuditStatus, string>> PropertyAuditStatus
		{
			get
			{
				return _propertyAuditStatus ?? (_propertyAuditStatus = DictionaryRegistryHelper.GetEnumValuePairs<Entities.PropertyAuditStatus>());
			}
		}

		public List<DictionaryEnumItem<Entities.VisaMultiplicity, string>> VisaMultiplicity
		{
			get { return _visaMultiplicity ?? (_visaMultiplicity = DictionaryRegistryHelper.GetEnumValuePairs<Entities.VisaMultiplicity>()); }
		}

		/// <summary>
		/// Adds one entry per culture that CultureInfo.GetCultures(AllCultures) returns, keyed by
		/// Name with DisplayName as the text. Because the list is cached after the first read,
		/// display names keep the form they had at that moment.
		/// </summary>
		public List<DictionaryEnumItem<string, string>> NlsCodes
		{
			get
			{
				if (this._nlsCodes == null)
				{
					this._nlsCodes = new List<DictionaryEnumItem<string, string>>();
					var cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);

					foreach (var c in cultures)
					{
						this._nlsCodes.Add(new DictionaryEnumItem<string, string>(c.Name, c.DisplayName));
					}
				}

				return this._nlsCodes;
			}
		}

		public ICollection<Dictionaries.OutOfOrderType> OutOfOrderType
		{
			get { return EntityEnum<Dictionaries.OutOfOrderType>.AllValues; }
		}

		public IEnumerable<Entities.Gender> Gender
		{
			get { return EntityEnum<Entities.Gender>.AllValues; }
		}

		public IEnumerable<Entities.RepairRequestStatus> RepairRequestStatus
		{
			get { return EntityEnum<Entities.RepairRequestStatus>.AllValues; }
		}

		/// <summary>
		/// Same lazy pattern, but exposed as IEnumerable so callers cannot change the cached list
		/// through this property's type.
		/// </summary>
		public IEnumerable<DictionaryEnumItem<RoundingMode, string>> CurrencyRoundingMode
		{
			get { return this._currencyRoundingMode ?? (this._currencyRoundingMode = DictionaryRegistryHelper.GetEnumValuePairs<RoundingMode>()); }
		}

		public IEnumerable<DictionaryEnumItem<Entities.ExternalDeviceOperationState, string>> ExtDeviceOperationState
		{
			get
			{
				return this._extDeviceOperationState ??
					(this._extDeviceOperationState =
						DictionaryRegistryHelper.GetEnumValuePairs<Entities.ExternalDeviceOperationState>());
			}
		}

		public IEnumerable<DictionaryEnumItem<EntityPropertyChangeState, string>> EntityPropertyChangeState
		{
			get
			{
				return this._entityPropertyChangeState ??
					(this._entityPropertyChangeState =
						DictionaryRegistryHelper.GetEnumValuePairs<EntityPropertyChangeState>());
			}
		}

		public List<DictionaryEnumItem<Entities.ContractType, string>> ContractType
		{
			get
			{
				return _contractType ?? (_contractType = DictionaryRegistryHelper.GetEnumValuePairs<Entities.ContractType>());
			}
		}

		public List<DictionaryEnumItem<Dictionaries.ExternalDeviceType, string>> ExternalDeviceTypes
		{
			get
			{
				return _externalDeviceType ?? (_externalDeviceType = DictionaryRegistryHelper.GetEnumValuePairs<Dictionaries.ExternalDeviceType>());
			}
		}

		public List<DictionaryEnumItem<Dictionaries.AgentType, string>> AgentType
		{
			get
			{
				return _agentType ?? (_agentType = DictionaryRegistryHelper.GetEnumValuePairs<Dictionaries.AgentType>());
			}
		}

		public List<DictionaryEnumItem<Dictionaries.PaymentKind, string>> PaymentKind
		{
			get
			{
				return _paymentKind ?? (_paymentKind = DictionaryRegistryHelper.GetEnumValuePairs<Dictionaries.PaymentKind>());
			}
		}

		public List<DictionaryEnumItem<Dictionaries.GoodKind, string>> GoodKind
		{
			get
			{
				return _goodKind ?? (_goodKind = DictionaryRegistryHelper.GetEnumValuePairs<Dictionaries.GoodKind>());
			}
		}

		/// <summary>
		/// Room is checked first and returns the Model of each Room view model through a deferred
		/// Select, so the Room collection is read only when the result is enumerated. Any other
		/// type must be registered in _allDictionaries under its full type name. An unknown name
		/// throws ApplicationException with a localized message.
		/// </summary>
		public IEnumerable GetAll(string typeName)
		{
			if (typeName == typeof(Dictionaries.Room).FullName)
				return Room.Select(r => r.Model);

			IEnumerable<Quirco.Common.EF.IEntity<long>> res;
			if (_allDictionaries.TryGetValue(typeName, out res))
				return res;

			throw new ApplicationException($"{"Dictionary with the type".Loc()} '{typeName}' {"notFounded".Loc()}");
		}

		/// <summary>
		/// Cast&lt;T&gt; is deferred, so an entry that is not a T throws InvalidCastException
		/// during enumeration, not during this call.
		/// </summary>
		public IEnumerable<T> GetAll<T>() where T : Quirco.Common.EF.IEntity<long>
		{
			return GetAll(typeof(T).FullName).Cast<T>();
		}

		/// <summary>
		/// The order of checks decides the source. Room comes first, then the cached
		/// _allDictionaries. AuthorityOrgan and EntranceCheckpoint are loaded through
		/// InfrastructureService only when they are not registered in the cache. If the id is not
		/// found in a cached dictionary, FirstOrDefault returns default(T).
		/// </summary>
		public T GetById<T>(long id) where T : Quirco.Common.EF.IEntity<long>
		{
			var typeName = typeof(T).FullName;

			if (typeName == typeof(Dictionaries.Room).FullName)
				return (T)Convert.ChangeType(Room.FirstOrDefault(r => r.Id == id)?.Model, typeof(T));

			if (_allDictionaries.TryGetValue(typeName, out IEnumerable<Quirco.Common.EF.IEntity<long>> res))
				return (T)res.FirstOrDefault(e => e.Id == id);

			// This makes a service call on every request; the result is not stored anywhere in
			// this method.
			if (typeName == typeof(Dictionaries.AuthorityOrgan).FullName)
				return (T)Convert.ChangeType(this.InfrastructureService.AuthorityOrganGetById(id), typeof(T));

			if (typeName == typeof(Dictionaries.EntranceCheckpoint).FullName)
				return (T)Convert.ChangeType(this.InfrastructureService.EntranceCheckpointGetById(id), typeof(T));

			throw new ApplicationException($"{"Dictionary with the type".Loc()} '{typeName}' {"notFounded".Loc()}");
		}

		/// <summary>
		/// The lookup prefers entries that are active and not deleted, then entries that are only
		/// not deleted, then any entry with the code. For example, if code "101" belongs to one
		/// deleted room and one inactive room, the first pass finds nothing and the second returns
		/// the inactive room.
		/// </summary>
		public T GetByCode<T>(string code) where T : Entities.Base.DictionaryEntity
		{
			if (typeof(T).FullName == typeof(Dictionaries.Room).FullName)
			{
				Dictionaries.Room room = null;

				room = Room.FirstOrDefault(r => r.Code == code && r.IsActive && !r.DeletedDate.HasValue)?.Model;
				// These fallback passes run only when the stricter pass found nothing. If no room
				// has the code at all, the method returns null.
				if (room == null)
					room = Room.FirstOrDefault(r => r.Code == code && !r.DeletedDate.HasValue)?.Model;
				if (room == null)
					room = Room.FirstOrDefault(r => r.Code == code)?.Model;

				return (T)Convert.ChangeType(room, typeof(T));
			}

			IEnumerable<Quirco.Common.EF.IEntity<long>> res;
			// Uses the same three-step preference as the Room branch. Each pass re-enumerates the
			// cached collection through Cast<T>, so a registered entry of another type throws
			// InvalidCastException.
			if (_allDictionaries.TryGetValue(typeof(T).FullName, out res))
			{
				var ent = res.Cast<T>().FirstOrDefault(e => e.Code == code && e.IsActive && !e.DeletedDate.HasValue);
				if (ent == null)
				{
					ent = res.Cast<T>().FirstOrDefault(e => e.Code == code && !e.DeletedDate.HasValue);
					if (ent == null)
					{
						ent = res.Cast<T>().FirstOrDefault(e => e.Code == code);
					}
				}

				return ent;
			}

			// Reached only when the type is neither Room nor a key in _allDictionaries. Unlike
			// GetById, there is no service fallback here.
			throw new ApplicationException($"{"Dictionary with the type".Loc()} '{typeof(T).FullName}' {"notFounded".Loc()}");
		}

		/// <summary>
		/// returns the dictionary type definitions
		/// for current dictionaryRegistry
		/// </summary>
		public string[] GetDefinitions()
		{
			// Passes the request straight to DictionaryRegistryService without caching the array.
			return this.DictionaryRegistryService.GetAllDefinitions();
		}

		#region price lists
		/// <summary>
		/// Created on first read with a factory that wraps each ServiceItemPrice model in a
		/// ServiceItemPriceViewModel sharing this registry's _context. All the DictionaryViewModel
		/// properties below follow the same pattern.
		/// </summary>
		public DictionaryViewModel<ServiceItemPriceViewModel, Entities.ServiceItemPrice> ServiceItemPrice
		{
			get { return _pServiceItemPrice ?? (_pServiceItemPrice = new DictionaryViewModel<ServiceItemPriceViewModel, Entities.ServiceItemPrice>(model => new ServiceItemPriceViewModel(model, _context))); }
		}

		/// <summary>
		/// Copies values into a list of the entity type before handing it to SetItems. Any element
		/// that is not a ServiceItemPrice throws InvalidCastException before the dictionary is
		/// touched. Reading ServiceItemPrice here creates the view model if it does not exist yet.
		/// </summary>
		protected void UpdateServiceItemPriceDictionary(IEnumerable<Quirco.Common.EF.IEntity<long>> values)
		{
			ServiceItemPrice.SetItems(values.Cast<Entities.ServiceItemPrice>().ToList(), false);
		}

		#endregion

		public DictionaryViewModel<AccessAreaViewModel, Entities.Dictionaries.AccessArea> AccessArea
		{
			get { return _pAccessArea ?? (_pAccessArea = new DictionaryViewModel<AccessAreaViewModel, Entities.Dictionaries.AccessArea>(model => new AccessAreaViewModel(model, _context))); }
		}

		/// <summary>
		/// Same replace-all step for AccessArea: the input is fully cast and listed before SetItems
		/// runs.
		/// </summary>
		protected void UpdateAccessAreaDictionary(IEnumerable<Quirco.Common.EF.IEntity<long>> values)
		{
			AccessArea.SetItems(values.Cast<Entities.Dictionaries.AccessArea>().ToList(), false);
		}
		/// <summary>
		/// Lazily created; each BookingSource model becomes a BookingSourceViewModel bound to
		/// _context.
		/// </summary>
		public DictionaryViewModel<BookingSourceViewModel, Entities.Dictionaries.BookingSource> BookingSource
		{
			get { return _pBookingSource ?? (_pBookingSource = new DictionaryViewModel<BookingSourceViewModel, Entities.Dictionaries.BookingSource>(model => new BookingSourceViewModel(model, _context))); }
		}

		/// <summary>
		/// Replaces BookingSource items; a wrong element type throws before SetItems is called.
		/// </summary>
		protected void UpdateBookingSourceDictionary(IEnumerable<Quirco.Common.EF.IEntity<long>> values)
		{
			BookingSource.SetItems(values.Cast<Entities.Dictionaries.BookingSource>().ToList(), false);
		}
		public DictionaryViewModel<BusinessUnitViewModel, Entities.Dictionaries.BusinessUnit> BusinessUnit
		{
			get { return _pBusinessUnit ?? (_pBusinessUnit = new DictionaryViewModel<BusinessUnitViewModel, Entities.Dictionaries.BusinessUnit>(model => new BusinessUnitViewModel(model, _context))); }
		}

		/// <summary>
		/// Replaces BusinessUnit items through the lazily created view model; the cast to
		/// BusinessUnit is checked element by element.
		/// </summary>
		protected void UpdateBusinessUnitDictionary(IEnumerable<Quirco.Common.EF.IEntity<long>> values)
		{
			BusinessUnit.SetItems(values.Cast<Entities.Dictionaries.BusinessUnit>().ToList(), false);
		}
		public DictionaryViewModel<CancellationReasonViewModel, Entities.Dictionaries.CancellationReason> CancellationReason
		{
			get { return _pCancellationReason ?? (_pCancellationReason = new DictionaryViewModel<CancellationReasonViewModel, Entities.Dictionaries.CancellationReason>(model => new CancellationReasonViewModel(model, _context))); }
		}

		/// <summary>
		/// Replaces CancellationReason items; the whole input is enumerated once by ToList before
		/// SetItems.
		/// </summary>
		protected void UpdateCancellationReasonDictionary(IEnumerable<Quirco.Common.EF.IEntity<long>> values)
		{
			CancellationReason.SetItems(values.Cast<Entities.Dictionaries.CancellationReason>().ToList(), false);
		}
		public DictionaryViewModel<CleaningRefusalTypeViewModel, Entities.Dictionaries.CleaningRefusalType> CleaningRefusalType
		{
			get { return _pCleaningRefusalType ?? (_pCleaningRefusalType = new DictionaryViewModel<CleaningRefusalTypeViewModel, Entities.Dictionaries.CleaningRefusalType>(model => new CleaningRefusalTypeViewModel(model, _context))); }
		}

		/// <summary>
		/// Replaces CleaningRefusalType items using the same cast, list and SetItems steps.
		/// </summary>
		protected void UpdateCleaningRefusalTypeDictionary(IEnumerable<Quirco.Common.EF.IEntity<long>> values)
		{
			CleaningRefusalType.SetItems(values.Cast<Entities.Dictionaries.CleaningRefusalType>().ToList(), false);
		}
		public DictionaryViewModel<CleaningTypeViewModel, Entities.Dictionaries.CleaningType> CleaningType
		{
			get { return _pCleaningType ?? (_pCleaningType = new DictionaryViewModel<CleaningTypeViewModel, Entities.Dictionaries.CleaningType>(model => new CleaningTypeViewModel(model, _context))); }
		}

		/// <summary>
		/// Replaces CleaningType items; the first call may also create the CleaningType view model.
		/// </summary>
		protected void UpdateCleaningTypeDictionary(IEnumerable<Quirco.Common.EF.IEntity<long>> values)
		{
			CleaningType.SetItems(values.Cast<Entities.Dictionaries.CleaningType>().ToList(), false);
		}
		public DictionaryViewModel<CountryViewModel, Entities.Dictionaries.Country> Country
		{
			get { return _pCountry ?? (_pCountry = new DictionaryViewModel<CountryViewModel, Entities.Dictionaries.Country>(model => new CountryViewModel(model, _context))); }
		}

		/// <summary>
		/// Replaces Country items; each element must be an Entities.Dictionaries.Country or the
		/// cast throws.
		/// </summary>
		protected void UpdateCountryDictionary(IEnumerable<Quirco.Common.EF.IEntity<long>> values)
		{
			Country.SetItems(values.Cast<Entities.Dictionaries.Country>().ToList(), false);
		}
		/// <summary>
		/// Lazily created; each CountryType model becomes a CountryTypeViewModel sharing _context.
		/// </summary>
		public DictionaryViewModel<CountryTypeViewModel, Entities.Dictionaries.CountryType> CountryType
		{
			get { return _pCountryType ?? (_pCountryType = new DictionaryViewModel<CountryTypeViewModel, Entities.Dictionaries.CountryType>(model => new CountryTypeViewModel(model, _context))); }
		}

		/// <summary>
		/// Replaces CountryType items; the input is cast and listed in full before SetItems runs.
		/// </summary>
		protected void UpdateCountryTypeDictionary(IEnumerable<Quirco.Common.EF.IEntity<long>> values)
		{
			CountryType.SetItems(values.Cast<Entities.Dictionaries.CountryType>().ToList(), false);
		}
	}
}
