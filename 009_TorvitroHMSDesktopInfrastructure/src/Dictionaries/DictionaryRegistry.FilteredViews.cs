/*
 * Exposes the client-side copies of the reference dictionaries in two ways: filtered WPF views
 * over the loaded collections, and lookups by property name through reflection. Loading goes
 * through `_taskManager`, which runs an async service call wrapped in an `Operation` with a
 * localized title and hands the result to a callback. `SetDictionaryData` is the common sink for
 * dictionary loads. It records the raw entities in `_allDictionaries` and then calls the apply
 * action registered in `_registry` for that dictionary type. After a bulk load or a partial load,
 * an event is published through `_eventAggregator` so that listeners know the data is ready. Each
 * filtered view is built on first access and cached in a field, and its filter is attached once at
 * that point.
 */
#region

using System;
using System.Collections;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Unity;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Security;
using Quirco.Common.EF;
using Quirco.Common.Infrastructure.DictionaryRegistry;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Launcher;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;
using Quirco.Common.Reporting.Stimulsoft;
using TransactionTypeEntity = Torvitro.HMS.Entities.Dictionaries.TransactionType;
#endregion

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries
{
    /// <summary>
    /// Registry of the data dictionaries of the application.
    /// </summary>
    public partial class DictionaryRegistry : ViewModel, IDictionaryRegistry
    {
        #region Dictionaries


        #region Permissions

        /// <summary>
        /// Created empty on first access, then filled by `OnPermissionsLoaded`. Bindings made
        /// before the load finishes still see the items as they are added.
        /// </summary>
        public ObservableCollectionEx<PermissionViewModel> Permissions => _permissions ?? (_permissions = new ObservableCollectionEx<PermissionViewModel>());

        #endregion

        #region User properties

        public ICollectionView UserProperties
        {
            get
            {
                if (_userProperties == null)
                {
                    // Wrapping `Property` in a fresh `CollectionViewSource` gives this view its
                    // own filter, separate from any other view over `Property`.
                    _userProperties = new CollectionViewSource { Source = Property }.View;
                    // The principal is read each time an item is evaluated, so the result follows
                    // `_clientSecurityContext.CurrentPrincipal` as it stands at that moment. Items
                    // that are not a `PropertyViewModel` are excluded.
                    _userProperties.Filter = o => o is PropertyViewModel && _clientSecurityContext.CurrentPrincipal.PropertyIds.Contains(((PropertyViewModel)o).Id);
                }
                return _userProperties;
            }
        }
        #endregion


        #region Methods

        /// <summary>
        /// Resolves a display name from any dictionary property that implements
        /// `IGetObjectNameById`. For example, passing the name `"Currency"` with an id calls that
        /// property's own lookup. An unknown name, or a property whose value lacks the interface,
        /// yields `string.Empty` rather than null.
        /// </summary>
        public string GetObjectNameByDictionaryNameAndId(string dictionaryName, long id)
        {
            // Matches public instance properties by exact, case-sensitive name, so the filtered
            // views defined below can be found the same way as the plain dictionaries.
            PropertyInfo myPropInfo = GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(p => p.Name == dictionaryName);
            var dict = myPropInfo?.GetValue(this) as IGetObjectNameById;
            
            return dict != null ? dict.GetObjectNameById(id) : string.Empty;
        }

        /// <summary>
        /// Returns null when no public instance property has that name, or when its value is not
        /// enumerable. Because `ICollectionView` is enumerable, names such as
        /// `"RevenueTransactionCode"` return the filtered view rather than the underlying
        /// collection.
        /// </summary>
        public IEnumerable GetDictionaryByName(string dictionaryName)
        {
            PropertyInfo myPropInfo = GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(p => p.Name == dictionaryName);
            return myPropInfo?.GetValue(this) as IEnumerable;
        }
        #endregion

        /// <summary>
        /// Загружает словарь УРО и факторов их заполнения.
        /// </summary>
        private void LoadKeyValueStorageCollection()
        {
            // Requests every key/value entry whose key begins with the given prefix. The matches
            // are appended to `KeyValueStorageCollection` by `OnFieldDescriptorsLoaded`.
            _taskManager.Execute(
                 new Operation<List<KeyValueStorage>>(Loc("Loading the data dictionaries"),
                                                      InfrastructureService.GetKeyValueByKeyLikeAsync("FieldObligatoriness.Settings.")),
                 OnFieldDescriptorsLoaded);
        }

        private void OnFieldDescriptorsLoaded(List<KeyValueStorage> obj)
        {

            // Entries are only added and nothing is cleared first, so running the load a second
            // time appends the same keys again.
            foreach (KeyValueStorage forLoadingKeyValueStorage in obj)
            {
                KeyValueStorageCollection.Add(forLoadingKeyValueStorage);
            }


        }

        /// <summary>
        /// Fetches all permissions through the security admin service and hands them to
        /// `OnPermissionsLoaded` under a localized progress title.
        /// </summary>
        private void LoadPermissions()
        {
            _taskManager.Execute(
                new Operation<List<Permission>>(
                    Loc("Loading permissions"),
                    _securityAdminService.GetAllPermissionsAsync()),
                    OnPermissionsLoaded);
        }

        private void OnPermissionsLoaded(IEnumerable<Permission> permissions)
        {
            foreach (Permission permission in permissions)
            {
                // Each entity is wrapped in a new `PermissionViewModel`, and the wrappers are
                // appended to the lazily created `Permissions` collection.
                Permissions.Add(new PermissionViewModel(permission));
            }
        }

        /// <summary>
        /// Passes null instead of a list of types to `GetDictionariesAsync` to request the full
        /// set. It then routes every returned definition through `SetDictionaryData` and signals
        /// `DictionariesInitialized`. Failures go to `_context.ExceptionHandler` instead of the
        /// callback.
        /// </summary>
        public void UpdateAllDictionaries()
        {
            _taskManager.Execute(
                new Operation<DictionaryDefinition<IEntity<long>>[]>(Loc("UpdatingAllDictionaries"),
                                                                     DictionaryRegistryService.GetDictionariesAsync(null),
                                                                     true),
                definitions =>
                {
                    foreach (DictionaryDefinition<IEntity<long>> definition in definitions)
                    {
                        SetDictionaryData(definition.DictionaryType, definition.Values);
                    }
                    // This publishes only after every definition has been applied, so subscribers
                    // can rely on all registered dictionaries being populated.
                    InitializationComplete();
                },
                _context.ExceptionHandler);
        }

        private void InitializationComplete()
        {
            _eventAggregator.GetEvent<DictionariesInitialized>().Publish(null);
        }

        /// <summary>
        /// Null or empty input does nothing, so `LoadDictionaryTypes` is only reached here with at
        /// least one type name.
        /// </summary>
        private void UpdateDictionaries(string[] dictionaryTypes)
        {
            if (dictionaryTypes != null && dictionaryTypes.Any())
            {
                LoadDictionaryTypes(dictionaryTypes);
            }
        }

        private void LoadDictionaryTypes(string[] dictionaryTypes)
        {
            // This is true for any non-empty array. In that case the service receives the given
            // types, and `false` is passed as the operation's third argument. An empty array
            // instead sends null and `true`, the same combination `UpdateAllDictionaries` uses.
            bool updateAll = dictionaryTypes.Any();

            // The progress title appends the count of requested types. For example, three types
            // give the `UpdatingAllDictionaries` text followed by `" (3)"`. An empty array appends
            // the localized "all dictionaries" text instead.
            _taskManager.Execute(
                new Operation<DictionaryDefinition<IEntity<long>>[]>(
                    Loc("UpdatingAllDictionaries") + " (" +
                    (dictionaryTypes.Any() ? dictionaryTypes.Length.ToString(CultureInfo.InvariantCulture) : Loc("all dictionaries")) + ")",
                    DictionaryRegistryService.GetDictionariesAsync(updateAll ? dictionaryTypes : null), !updateAll),
                definitions =>
                {
                    foreach (DictionaryDefinition<IEntity<long>> definition in definitions)
                    {
                        SetDictionaryData(definition.DictionaryType, definition.Values);
                    }
                    // Subscribers receive the same array that was requested, not the types the
                    // server actually returned.
                    _eventAggregator.GetEvent<DictionariesLoadedOnClient>().Publish(dictionaryTypes);
                },
                _context.ExceptionHandler);
        }

        /// <summary>
        /// This is the single path through which loaded entities reach the client collections,
        /// shared by the full and partial reloads.
        /// </summary>
        private void SetDictionaryData(string dictionaryType, ICollection<IEntity<long>> dictionaryEntities)
        {
            // The raw entities are stored first and replace any earlier set for the same type. A
            // type with no registered handler is therefore still kept in `_allDictionaries`.
            _allDictionaries[dictionaryType] = dictionaryEntities;
            Action<IEnumerable<IEntity<long>>> applyDictionary;
            // `_registry` maps a dictionary type name to the action that copies entities into the
            // matching client collection. An unregistered name is logged as a warning and skipped,
            // and no exception is thrown.
            if (_registry.TryGetValue(dictionaryType, out applyDictionary))
            {
                applyDictionary(dictionaryEntities);
            }
            else
            {
                Log.WarnFormat("Skipping dictionary {0}: no such entry in registry", dictionaryType);
            }
        }

        #region StayTransactionCode


        private CollectionViewSource StayTransactionCodeViewSource
        {
            // Created on first use over `TransactionCode`. Having its own view source lets this
            // view keep a filter independent of `RevenueTransactionCode` and
            // `PaymentTransactionCode`, which wrap the same collection.
            get { return _stayTransactionCodeViewSource ?? (_stayTransactionCodeViewSource = new CollectionViewSource { Source = TransactionCode }); }
        }

        public ICollectionView StayTransactionCode
        {
            get
            {
                if (_stayTransactionCode == null)
                {
                    _stayTransactionCode = StayTransactionCodeViewSource.View;
                    // The cast assumes every item in `TransactionCode` is a
                    // `TransactionCodeViewModel`; any other item type throws here.
                    _stayTransactionCode.Filter = tc =>
                    {
                        var trans = (TransactionCodeViewModel)tc;

                        // Keeps active, non-deleted codes whose transaction type has the stay or
                        // lodge-stay system code. `Single` requires exactly one `TransactionType`
                        // entry with the code's `TransactionTypeId`; zero or several matches
                        // throw. The lookup can run twice per item when the first comparison
                        // fails.
                        return (TransactionType.Single(a => a.Id == trans.TransactionTypeId).SystemCode == TransactionTypeEntity.SysStay ||
                                TransactionType.Single(a => a.Id == trans.TransactionTypeId).SystemCode == TransactionTypeEntity.SysLodgeStay) &&
                               !trans.Model.DeletedDate.HasValue && trans.Model.IsActive;
                    };
                }
                return _stayTransactionCode;
            }
        }

        #endregion

        #region CreditCardTerminals


        private CollectionViewSource CreditCardTerminalsViewSource
        {
            // `CreditCardTerminals` and `FiscalInterfaces` both draw from
            // `ExternalDeviceInterface` but use separate view sources, so each can hold its own
            // filter.
            get { return _creditCardTerminalsViewSource ?? (_creditCardTerminalsViewSource = new CollectionViewSource { Source = ExternalDeviceInterface }); }
        }
#pragma warning disable CS0108
        public ICollectionView CreditCardTerminals
#pragma warning restore CS0108
        {
            get
            {
                if (_creditCardTerminals == null)
                {
                    _creditCardTerminals = CreditCardTerminalsViewSource.View;
                    _creditCardTerminals.Filter = tc =>
                    {
                        var edi = (ExternalDeviceInterfaceViewModel)tc;

                                // An interface must be active and of the credit card terminal type
                                // to appear.
                                return edi.IsActive && edi.Type == ExternalDeviceType.CreditCardTerminal;
                    };
                }
                return _creditCardTerminals;
            }
        }

        #endregion

        #region RoomHalls


        private CollectionViewSource RoomHallsViewSource
        {
            // Built over `Room`. This view is the one place that filters rooms by the class of
            // their room type.
            get { return _roomHallsViewSource ?? (_roomHallsViewSource = new CollectionViewSource { Source = Room }); }
        }

        public ICollectionView RoomHalls
        {
            get
            {
                if (_roomHalls == null)
                {
                    _roomHalls = RoomHallsViewSource.View;
                    _roomHalls.Filter = tc =>
                    {
                        var trans = (RoomViewModel)tc;

                        // Keeps active, non-deleted rooms whose room type's class has the lodging
                        // system code. `RoomType` and its `RoomTypeClass` must both be non-null,
                        // or the filter throws.
                        return trans.IsActive && !trans.DeletedDate.HasValue &&
                               trans.RoomType.RoomTypeClass.SystemCode == Entities.Dictionaries.RoomTypeClass.SysLodging;
                    };
                }
                return _roomHalls;
            }
        }

        #endregion

        #region ForeignCurrencies


        /// <summary>
        /// Wraps `Currency` in its own view source so the filter below applies to this view only.
        /// </summary>
        private CollectionViewSource CurrenciesViewSource => _currenciesViewSource ?? (_currenciesViewSource = new CollectionViewSource { Source = Currency });

        public ICollectionView ForeignCurrencies
        {
            get
            {
                if (_currencies == null)
                {
                    _currencies = CurrenciesViewSource.View;
                    // The local currency is taken from the first `Property` entry once, when the
                    // view is first built. `Property` must already hold an entry at that moment or
                    // `First` throws, and a later change to that id is not picked up by this view.
                    long localCurrency = Property.First().LocalCurrencyId;

                    _currencies.Filter = tc =>
                    {
                        var cur = (CurrencyViewModel)tc;

                        // Excludes the local currency and the entry whose system code is the
                        // literal `"%"`. Every other currency passes, whatever its active or
                        // deleted state.
                        return cur.Id != localCurrency && cur.SystemCode != "%";
                    };
                }
                return _currencies;
            }
        }

        #endregion

        #region ActiveRoles


        private CollectionViewSource ActiveRolesViewSource
        {
            get { return _activeRolesViewSource ?? (_activeRolesViewSource = new CollectionViewSource { Source = Role }); }
        }

        public ICollectionView ActiveRoles
        {
            get
            {
                if (_activeRoles == null)
                {
                    _activeRoles = ActiveRolesViewSource.View;
                    // Only roles without a deletion date are shown. No active flag is checked
                    // here.
                    _activeRoles.Filter = r => !((RoleViewModel)r).DeletedDate.HasValue;
                }
                return _activeRoles;
            }
        }

        #endregion

        #region FiscalInterfaces


        private CollectionViewSource FiscalInterfacesViewSource
        {
            get { return _fiscalInterfacesViewSource ?? (_fiscalInterfacesViewSource = new CollectionViewSource { Source = ExternalDeviceInterface }); }
        }

        public ICollectionView FiscalInterfaces
        {
            get
            {
                if (_fiscalInterfaces == null)
                {
                    _fiscalInterfaces = FiscalInterfacesViewSource.View;
                    // Unlike `CreditCardTerminals`, this filter checks only the device type, so
                    // inactive fiscal registers still appear.
                    _fiscalInterfaces.Filter = a => ((ExternalDeviceInterfaceViewModel)a).Type == ExternalDeviceType.FiscalRegister;
                   
                }
                return _fiscalInterfaces;
            }
        }

        #endregion

        #region ReservableRoomType


        private CollectionViewSource ReservableRoomTypeViewSource
        {
            get { return _reservableRoomTypeViewSource ?? (_reservableRoomTypeViewSource = new CollectionViewSource { Source = RoomType }); }
        }

        public ICollectionView ReservableRoomType
        {
            get
            {
                if (_reservableRoomType == null)
                {
                    _reservableRoomType = ReservableRoomTypeViewSource.View;
                    // Room types marked as house use are excluded. Every other room type passes,
                    // with no active or deleted check.
                    _reservableRoomType.Filter = r => !((RoomTypeViewModel)r).IsHouseUse;
                }
                return _reservableRoomType;
            }
        }

        #endregion

        #region RevenueTransactionCode


        private CollectionViewSource RevenueTransactionCodeViewSource
        {
            // This is the third view over `TransactionCode`, kept in its own view source so its
            // revenue filter does not replace the others.
            get { return _revenueTransactionCodeViewSource ?? (_revenueTransactionCodeViewSource = new CollectionViewSource { Source = TransactionCode }); }
        }

        public ICollectionView RevenueTransactionCode
        {
            get
            {
                if (_revenueTransactionCode == null)
                {
                    _revenueTransactionCode = RevenueTransactionCodeViewSource.View;

                    _revenueTransactionCode.Filter = tc =>
                    {
                        var trans = (TransactionCodeViewModel)tc;

                        // A code must be revenue, active and not deleted to be listed.
                        return trans.IsRevenue && trans.IsActive && !trans.DeletedDate.HasValue;
                    };
                }
                return _revenueTransactionCode;
            }
        }

        #endregion

        #region PaymentTransactionCode


        private CollectionViewSource PaymentTransactionCodeViewSource
        {
            get { return _paymentTransactionCodeViewSource ?? (_paymentTransactionCodeViewSource = new CollectionViewSource { Source = TransactionCode }); }
        }

        public ICollectionView PaymentTransactionCode
        {
            get
            {
                if (_paymentTransactionCode == null)
                {
                    _paymentTransactionCode = PaymentTransactionCodeViewSource.View;
                    // This is the complement of the revenue flag only. Inactive or deleted
                    // non-revenue codes are still listed, unlike in `RevenueTransactionCode`.
                    _paymentTransactionCode.Filter = tc => !((TransactionCodeViewModel)tc).IsRevenue;
                }
                return _paymentTransactionCode;
            }
        }

        #endregion

        #region HourlyRates


        private CollectionViewSource HourlyRatesViewSource 
        {
            // `HourlyRates` and `NonHourlyRates` each wrap `Rate` in their own view source, so the
            // two opposite filters can coexist.
            get { return _hourlyRatesViewSource ?? (_hourlyRatesViewSource = new CollectionViewSource { Source = Rate }); }
        }

        public ICollectionView HourlyRates
        {
            get
            {
                if (_hourlyRates == null)
                {
                    _hourlyRates = HourlyRatesViewSource.View;
                    // Only the charge unit is tested here. An hourly rate appears whether or not
                    // it is active or deleted.
                    _hourlyRates.Filter = a => ((RateViewModel)a).StayChargeUnit == Entities.Dictionaries.StayChargeUnit.Hour;
                }
                return _hourlyRates;
            }
        }

        #endregion

        #region NonHourlyRates


        private CollectionViewSource NonHourlyRatesViewSource 
        {
            get { return _nonHourlyRatesViewSource ?? (_nonHourlyRatesViewSource = new CollectionViewSource { Source = Rate }); }
        }

        public ICollectionView NonHourlyRates
        {
            get
            {
                if (_nonHourlyRates == null)
                {
                    _nonHourlyRates = NonHourlyRatesViewSource.View;
                    _nonHourlyRates.Filter = a =>
                    {
                        var rvm = (RateViewModel)a;
                        // Rates with any charge unit other than hour are kept, but only if they
                        // are active and have no deletion date.
                        return (rvm.StayChargeUnit != Entities.Dictionaries.StayChargeUnit.Hour && !rvm.DeletedDate.HasValue && rvm.IsActive);
                    };
                }
                return _nonHourlyRates;
            }
        }

        #endregion

        #region CleanerMen Collection of users, who can be assigned to cleaning


        /// <summary>
        /// Each of the three user views gets its own view source over `User`, so each can carry its
        /// own permission filter.
        /// </summary>
        private CollectionViewSource CleanerMenViewSource => _cleanerMenViewSource ?? (_cleanerMenViewSource = new CollectionViewSource { Source = User });

        public ICollectionView CleanerMen
        {
            get
            {
                if (_cleanerMen == null)
                {
                    _cleanerMen = CleanerMenViewSource.View;
                    _cleanerMen.Filter = u =>
                    {
                        var user = u as UserViewModel;
                        // The `as` cast makes non-`UserViewModel` items fail the filter instead of
                        // throwing. A user qualifies when active, not deleted, and holding the
                        // cleaning-assignment permission among the ids returned by
                        // `GetGrantedPermissions`.
                        return user != null && user.IsActive && !user.Model.DeletedDate.HasValue
                                && user.GetGrantedPermissions().Contains(TorvitroPermission.Cleaning_CanBeAssigned.Id);
                    };
                }
                return _cleanerMen;
            }
        }
        #endregion

        #region ProfileManagers List of users, who can be Profile managers


        private CollectionViewSource ProfileManagersViewSource => _profileManagersViewSource ?? (_profileManagersViewSource = new CollectionViewSource { Source = User });

        public ICollectionView ProfileManagers
        {
            get
            {
                if (_profileManagers == null)
                {
                    _profileManagers = ProfileManagersViewSource.View;
                    _profileManagers.Filter = u =>
                    {
                        var user = u as UserViewModel;
                        // This uses the same shape as the `CleanerMen` filter, but requires the
                        // profile manager permission instead.
                        return user != null && user.IsActive && !user.Model.DeletedDate.HasValue
                            && user.GetGrantedPermissions().Contains(TorvitroPermission.Clients_Module_ProfileManager.Id);
                    };
                }
                return _profileManagers;
            }
        }
        #endregion

        #region FolioChangeUsers List of users, who can change folios


        private CollectionViewSource FolioChangeUsersViewSource => _folioChangeUsersViewSource ?? (_folioChangeUsersViewSource = new CollectionViewSource { Source = User });

        public ICollectionView FolioChangeUsers
        {
            get
            {
                if (_folioChangeUsers == null)
                {
                    _folioChangeUsers = FolioChangeUsersViewSource.View;
                    _folioChangeUsers.Filter = u =>
                    {
                        var user = u as UserViewModel;
                        // This also follows the `CleanerMen` filter, but tests the folio change
                        // permission.
                        return user != null && user.IsActive && !user.Model.DeletedDate.HasValue
                            && user.GetGrantedPermissions().Contains(TorvitroPermission.Booking_Folio_Change.Id);
                    };
                }
                return _folioChangeUsers;
            }
        }
        #endregion

        #region Location root (without parent)


        /// <summary>
        /// Built over `Location`. It lists only top-level locations, and children are presumably
        /// reached through their parents.
        /// </summary>
        private CollectionViewSource RootLocationViewSource => _rootLocationViewSource ?? (_rootLocationViewSource = new CollectionViewSource { Source = Location });

        public ICollectionView RootLocation
        {
            get
            {
                if (_rootLocation == null)
                {
                    _rootLocation = RootLocationViewSource.View;
                    _rootLocation.Filter = o =>
                    {
                        var l = o as LocationViewModel;
                        // A location passes when it has no parent id and no deletion date. Its
                        // active state is not consulted.
                        return l != null && !l.ParentLocationId.HasValue && !l.Model.DeletedDate.HasValue;
                    };
                }
                return _rootLocation;
            }
        }
        #endregion

        #region Reports root (without parent)


        private CollectionViewSource RootReportViewSource => _rootReportViewSource ?? (_rootReportViewSource = new CollectionViewSource { Source = Report});

        public ICollectionView RootReport
        {
            get
            {
                if (_rootReport == null)
                {
                    _rootReport = RootReportViewSource.View;
                    _rootReport.Filter = o =>
                    {
                        var l = o as ReportViewModel;
                        // Top-level reports must also be active and not deleted.
                        // Non-`ReportViewModel` items are dropped by the `as` check rather than
                        // throwing.
                        return l != null && !l.ParentReportId.HasValue && l.IsActive && !l.Model.DeletedDate.HasValue;
                    };
                }
                return _rootReport;
            }
        }
        #endregion
    }
    #endregion
}
