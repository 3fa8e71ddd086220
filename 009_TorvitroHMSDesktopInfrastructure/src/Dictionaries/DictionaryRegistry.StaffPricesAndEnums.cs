/*
 * Supplies the lookup collections that desktop views bind to. Staff pickers and the
 * service-timeline list are filtered collection views that are built on first access and kept in
 * fields. The price lookups choose the newest price list that covers a date and then the variant's
 * record inside it. The timeline view uses that record lookup to stamp a cost on each variant for
 * the date last passed in. The enum lists are either built once through the registry helper and
 * cached, or returned straight from EntityEnum on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Accounting;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.PropertyService;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries
{
    public partial class DictionaryRegistry : Quirco.Common.Mvvm.ViewModels.ViewModel, BL.Contracts.IDictionaryRegistry
    {
        #region Repairmen

        /// <summary>
        /// Each staff picker gets its own CollectionViewSource over the same User collection, so
        /// the filter set on this view is kept apart from the one set on the BookingManagers view.
        /// </summary>
        private System.Windows.Data.CollectionViewSource RepairmenViewSource =>
            _repairmenViewSource ?? (_repairmenViewSource = new System.Windows.Data.CollectionViewSource { Source = User });

        public System.ComponentModel.ICollectionView Repairmen
        {
            get
            {
                // The view and its filter are created only on the first read; later reads return
                // the same instance, so every binding shares one filter.
                if (_repairmen == null)
                {
                    _repairmen = RepairmenViewSource.View;
                    // A user is listed only if they are active, have no DeletedDate and hold the
                    // Repair_CanBeAssigned permission; items that are not UserViewModel are
                    // dropped. The filter is evaluated when items are added or the view is
                    // refreshed, not when a user's permissions change.
                    _repairmen.Filter =
                      u => u is UserViewModel user && (user.IsActive &&
                           !user.Model.DeletedDate.HasValue && user.GetGrantedPermissions().Contains(TorvitroPermission.Repair_CanBeAssigned.Id));
                }
                return _repairmen;
            }
        }

        #endregion

        #region Managers

        private System.Windows.Data.CollectionViewSource BookingManagersViewSource =>
         _bookingManagersViewSource ?? (_bookingManagersViewSource = new System.Windows.Data.CollectionViewSource { Source = User });

        public System.ComponentModel.ICollectionView BookingManagers
        {
            get
            {
                if (_managers == null)
                {
                    _managers = BookingManagersViewSource.View;
                    // The rule matches Repairmen except for the permission checked: here a user
                    // must hold Booking_CreateNew to be offered as a booking manager.
                    _managers.Filter =
                      u => u is UserViewModel user && (user.IsActive &&
                           !user.Model.DeletedDate.HasValue &&
                           user.GetGrantedPermissions().Contains(TorvitroPermission.Booking_CreateNew.Id));
                }
                return _managers;
            }
        }

        #endregion

        #region ServiceItem

        /// <summary>
        /// Return suitable ServiceItemPrice from buffer according to given service Id, date
        /// </summary>
        public ServiceItemPriceViewModel GetSuitableApplicablePrice(long serviceItemVariantId, DateTime date)
        {

            // A price list qualifies if it is active, not deleted and holds an active, non-deleted
            // record for the variant. Lists are ordered newest CreatedDate first, and the first
            // one whose period covers the day wins. DateFrom is inclusive and DateTo exclusive,
            // and only the calendar day of date is compared. If two lists both cover the day, the
            // later-created one is returned. A list ending on the requested day is skipped. The
            // result is null when nothing matches.
            return
                ServiceItemPrice.Where(ap => ap.IsActive && !ap.IsDeleted && ap.Model.Prices.Any(
                        p => p.IsActive && !p.IsDeleted &&
                        p.ServiceItemVariantId == serviceItemVariantId))?
                        .OrderByDescending(p => p.CreatedDate).FirstOrDefault(p =>
                            p.DateFrom <= date.Date && (!p.DateTo.HasValue || p.DateTo > date.Date));
        }

        /// <summary>
        /// Return suitable ServiceItemPriceRecord from buffer according to given service Id, date
        /// </summary>
        public ServiceItemPriceRecordViewModel GetSuitableApplicablePriceRecord(long serviceItemVariantId, DateTime date)
        {
            // The list is chosen first, so a record is only ever taken from the list that wins the
            // date and creation-order rules above.
            var service = GetSuitableApplicablePrice(serviceItemVariantId, date);
            // Within the chosen list, the first active, non-deleted record for the variant is
            // taken; list order decides if there is more than one.
            var record = service?.Model.Prices
                    .FirstOrDefault(p => p.IsActive && !p.IsDeleted && p.ServiceItemVariantId == serviceItemVariantId);
            if (record == null)
            {
                return null;
            }

            // A new wrapper is built on each call, so callers never share or cache the returned
            // record view model.
            return new ServiceItemPriceRecordViewModel(record, _context);
        }

        /// <summary>
        /// Holds the date passed in on the last GetServiceItemsAvailableOnReservationTimelines
        /// call. The deferred Select below reads it at enumeration time, not when the query was
        /// built.
        /// </summary>
        private DateTime ServiceDate { get; set; }

        public System.ComponentModel.ICollectionView GetServiceItemsAvailableOnReservationTimelines(DateTime date)
        {
            // Set before the view is built or refreshed, so that any enumeration of the source
            // query prices variants for this date.
            ServiceDate = date;
            if (_serviceItemsAvailableOnReservationTimelines == null)
            {
                // The source takes variants of active, undeleted services whose group allows
                // posting on reservation timelines, and skips package-only and deleted variants.
                // The LINQ query is stored unevaluated and reused by later calls.
                _serviceItemsAvailableOnReservationTimelines = (_serviceItemsAvailableOnReservationTimelinesViewSource ??
                        (_serviceItemsAvailableOnReservationTimelinesViewSource = new System.Windows.Data.CollectionViewSource
                        {
                            Source =
                                    ServiceItem.Where(
                                            a => a.Model.IsActive && !a.DeletedDate.HasValue && a.ServiceGroup.AllowPostOnReservationTimelines
                                    )
                                    .SelectMany(s => s.ServiceVariants).Where(sv => !sv.IsPackageOnly && !sv.DeletedDate.HasValue)
                                    .Select(sv =>
                                    {
                                        // Writes the cost onto the shared variant view model
                                        // itself, so PriceItemCost changes wherever that variant
                                        // is shown. It becomes null when no price record exists
                                        // for ServiceDate.
                                        var price = GetSuitableApplicablePriceRecord(sv.Id, ServiceDate);
                                        sv.PriceItemCost = price?.ItemCost;
                                        return sv;
                                    })
                        }))
                    .View;

                // Keeps a variant only while its parent service item still has at least one
                // variant that is neither package-only nor deleted. This is checked on the entity
                // model, not the view model.
                _serviceItemsAvailableOnReservationTimelines.Filter = p =>
                    ((ServiceItemVariantViewModel)p).Model.ServiceItem.ServiceVariants.Any(v => !v.IsPackageOnly && !v.DeletedDate.HasValue);
            }
            else
            {
                // On later calls the existing view and its stored query are reused. Refresh
                // re-applies the filter rather than building a new view, with ServiceDate already
                // updated above.
                _serviceItemsAvailableOnReservationTimelines.Refresh();
            }

            return _serviceItemsAvailableOnReservationTimelines;
        }

        #endregion

        #region Rate

        /// <summary>
        /// A new view is built on every call and nothing is cached, so each caller can filter by
        /// its own charge unit.
        /// </summary>
        public System.ComponentModel.ICollectionView CreateHourRatesView(StayChargeUnit stayChargeUnit)
        {
            System.ComponentModel.ICollectionView view = new System.Windows.Data.CollectionViewSource { Source = Rate.Where(x => x.IsActive && !x.DeletedDate.HasValue) }.View;
            // A rate passes if its unit equals the requested one or is Hour. Passing Hour
            // therefore yields only hourly rates, while any other unit yields that unit's rates
            // plus the hourly ones.
            view.Filter = a =>
            {
                var rate = (RateViewModel)a;
                return rate.StayChargeUnit == stayChargeUnit || rate.StayChargeUnit == Entities.Dictionaries.StayChargeUnit.Hour;
            };
            return view;
        }

        #endregion

        #region Enums

        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<PaymentDistributionMode, string>> DistributionMode
        {
            // The enum item lists in this region are built by the helper on first read and then
            // cached in their fields, so all bindings share one list instance.
            get { return _distributionMode ?? (_distributionMode = DictionaryRegistryHelper.GetEnumValuePairs<PaymentDistributionMode>()); }
        }

        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<ConsumableMultiplier, string>> ConsumableMultiplier
        {
            get { return _consumableMultiplier ?? (_consumableMultiplier = DictionaryRegistryHelper.GetEnumValuePairs<ConsumableMultiplier>()); }
        }

        public IEnumerable<InvoiceBlankStatus> InvoiceBlankStatus
        {
            // EntityEnum values are returned directly on each read and are not cached in a field
            // here.
            get { return Quirco.Common.Entities.EntityEnum<InvoiceBlankStatus>.AllValues; }
        }

        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<DateInterval, string>> DateIntervals
        {
            get { return _dateIntervals ?? (_dateIntervals = DictionaryRegistryHelper.GetEnumValuePairs<DateInterval>()); }
        }

        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<FiscalizationQueueStatus, string>> FiscalizationQueueStatus
        {
            get { return _fiscalizationQueueStatus ?? (_fiscalizationQueueStatus = DictionaryRegistryHelper.GetEnumValuePairs<FiscalizationQueueStatus>()); }
        }

        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<LoadSegmentType, string>> LoadSegmentTypes
        {
            get { return _loadSegmentTypes ?? (_loadSegmentTypes = DictionaryRegistryHelper.GetEnumValuePairs<LoadSegmentType>()); }
        }

        public IEnumerable<string> RevenueManagementGroup
        {
            get
            {
                // Gives each non-empty revenue management group name of active, undeleted room
                // types. Names are de-duplicated with the default string comparer, so names that
                // differ only in case stay separate. The query runs again on each enumeration.
                return RoomType.Where(x => x.IsActive && !x.DeletedDate.HasValue && x.RevenueManagementGroup != string.Empty)
                        .Select(x => x.RevenueManagementGroup)
                        .Distinct();
            }
        }

        public IEnumerable<InvoiceStatus> InvoiceStatus
        {
            get { return Quirco.Common.Entities.EntityEnum<InvoiceStatus>.AllValues; }
        }

        public IEnumerable<ProfileStatus> ProfileStatus
        {
            get { return Quirco.Common.Entities.EntityEnum<ProfileStatus>.AllValues; }
        }

        public IEnumerable<ReservationStatus> ReservationStatus
        {
            get { return Quirco.Common.Entities.EntityEnum<ReservationStatus>.AllValues; }
        }

        /// <summary>
        /// A fixed subset of three statuses, yielded in this order each time the sequence is
        /// enumerated.
        /// </summary>
        public IEnumerable<ReservationStatus> FirmReservationStatus
        {
            get
            {
                yield return Entities.ReservationStatus.Reservation;
                yield return Entities.ReservationStatus.InHouse;
                yield return Entities.ReservationStatus.Out;
            }
        }

        public IEnumerable<GroupBookingStatus> GroupBookingStatus
        {
            get { return Quirco.Common.Entities.EntityEnum<GroupBookingStatus>.AllValues; }
        }

        public IEnumerable<Entities.Tasks.TaskStatus> TaskStatus
        {
            get { return Quirco.Common.Entities.EntityEnum<Entities.Tasks.TaskStatus>.AllValues; }
        }
        
        public IEnumerable<RateCategory> RateCategory
        {
            get { return Quirco.Common.Entities.EntityEnum<RateCategory>.AllValues; }
        }

        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<AutoGroupTransactionsType, string>> AutoGroupTransactionsType
        {
            get { return _autoGroupTransactionsType ?? (_autoGroupTransactionsType = DictionaryRegistryHelper.GetEnumValuePairs<AutoGroupTransactionsType>()); }
        }

        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<AutoTransferTargetType, string>> AutoTransferTarget
        {
            get { return _autoTransferTarget ?? (_autoTransferTarget = DictionaryRegistryHelper.GetEnumValuePairs<AutoTransferTargetType>()); }
        }

        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<PrintableFormGenerationMode, string>> PrintableFormGenerationMode
        {
            get { return _printableFormGenerationMode ?? (_printableFormGenerationMode = DictionaryRegistryHelper.GetEnumValuePairs<PrintableFormGenerationMode>()); }
        }

        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<CustomFieldType, string>> CustomFieldType
        {
            get { return _customFieldType ?? (_customFieldType = DictionaryRegistryHelper.GetEnumValuePairs<CustomFieldType>()); }
        }

        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<CustomFieldPlacement, string>> CustomFieldPlacement
        {
            get
            {
                return _customFieldPlacement ?? (_customFieldPlacement = DictionaryRegistryHelper.GetEnumValuePairs<CustomFieldPlacement>());
            }
        }
        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<DashboardIndicatorType, string>> DashboardIndictorType
        {
            get
            {
                return _dashboardIndictorType ?? (_dashboardIndictorType = DictionaryRegistryHelper.GetEnumValuePairs<DashboardIndicatorType>());
            }
        }
        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<BalanceTransferTargetType, string>> BalanceTransferTargetType
        {
            get { return _balanceTransferTargetType ?? (_balanceTransferTargetType = DictionaryRegistryHelper.GetEnumValuePairs<BalanceTransferTargetType>()); }
        }

        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<GuaranteeDateOriginPoint, string>> GuaranteeOriginPoints
        {
            get { return _guaranteeOriginPoints ?? (_guaranteeOriginPoints = DictionaryRegistryHelper.GetEnumValuePairs<GuaranteeDateOriginPoint>()); }
        }

        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<RoomTypeStructure, string>> RoomTypeStructures
        {
            get { return _roomTypeStructures ?? (_roomTypeStructures = DictionaryRegistryHelper.GetEnumValuePairs<RoomTypeStructure>()); }
        }

        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<RepairRequestPriority, string>> RepairRequestPriorities
        {
            get { return _repairRequestPriorities ?? (_repairRequestPriorities = DictionaryRegistryHelper.GetEnumValuePairs<RepairRequestPriority>()); }
        }

        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<Torvitro.HMS.Entities.Tasks.TaskPriority, string>> TaskPriorities
        {
            get { return _taskPriorities ?? (_taskPriorities = DictionaryRegistryHelper.GetEnumValuePairs<Torvitro.HMS.Entities.Tasks.TaskPriority>()); }
        }

        public IEnumerable<CleaningStatus> CleaningStatus
        {
            get { return Quirco.Common.Entities.EntityEnum<CleaningStatus>.AllValues; }
        }

        public IEnumerable<AccountType> AccountTypes
        {
            get { return Quirco.Common.Entities.EntityEnum<AccountType>.AllValues; }
        }

        /// <summary>
        /// Offers only guest and company profile account types out of all AccountType values, in
        /// that order.
        /// </summary>
        public IEnumerable<AccountType> AccountTypesNoSysReservationGuest
        {
            get
            {
                yield return AccountType.GuestProfile;
                yield return AccountType.CompanyProfile;
            }
        }

        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<MonthlyPostingMode, string>> MonthlyPostingModes
        {
            get { return _monthlyPostingMode ?? (_monthlyPostingMode = DictionaryRegistryHelper.GetEnumValuePairs<MonthlyPostingMode>()); }
        }

        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<PackageItemChargeType, string>> PackageItemChargeType
        {
            get { return _packageItemChargeType ?? (_packageItemChargeType = DictionaryRegistryHelper.GetEnumValuePairs<PackageItemChargeType>()); }
        }

        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<ServiceItemApplicationType, string>> ServiceItemApplicationType
        {
            get { return _serviceItemApplicationType ?? (_serviceItemApplicationType = DictionaryRegistryHelper.GetEnumValuePairs<ServiceItemApplicationType>()); }
        }

        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<RoomState, string>> RoomState
        {
            get
            {
                // Unknown is removed before caching, so pickers never offer it. The filtered copy
                // is built once and reused.
                return _roomState ?? (_roomState = DictionaryRegistryHelper.GetEnumValuePairs<RoomState>()
                                                    .Where(x => x.Key != Entities.Dictionaries.RoomState.Unknown).ToList());
            }
        }

        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<TransferDivisionMode, string>> TransferDivisionMode
        {
            get { return _transferDivisionMode ?? (_transferDivisionMode = DictionaryRegistryHelper.GetEnumValuePairs<TransferDivisionMode>()); }
        }

        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<int, string>> FolioType
        {
            // Unlike the other lists, this one is keyed by the enum's int value through
            // GetEnumIntPairs rather than by the enum type itself.
            get { return _folioType ?? (_folioType = DictionaryRegistryHelper.GetEnumIntPairs<Torvitro.HMS.Shared.FolioType>()); }

        }

        /// <summary>
        /// Built on first read and cached like the other helper lists, keyed by the enum value.
        /// </summary>
        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<ServiceItemVariantPostingSchema, string>> ServiceItemVariantPostingSchema
        {
            get { return _serviceItemVariantPostingSchema ?? (_serviceItemVariantPostingSchema = DictionaryRegistryHelper.GetEnumValuePairs<ServiceItemVariantPostingSchema>()); }
        }

        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<CurrencyConvertionMode, string>> CurrencyConvertionMode
        {
            get { return _currencyConvertionMode ?? (_currencyConvertionMode = DictionaryRegistryHelper.GetEnumValuePairs<CurrencyConvertionMode>()); }
        }

        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<ReservationGuestAutomaticSynchronizationMode, string>> ReservationGuestAutomaticSynchronizationMode
        {
            get { return _reservationGuestAutomaticSynchronizationMode ?? (_reservationGuestAutomaticSynchronizationMode = DictionaryRegistryHelper.GetEnumValuePairs<ReservationGuestAutomaticSynchronizationMode>()); }
        }

        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<TagGroupType, string>> TagGroupType
        {
            get { return _tagGroupType ?? (_tagGroupType = DictionaryRegistryHelper.GetEnumValuePairs<TagGroupType>()); }
        }

        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<PaymentType, string>> PaymentType
        {
            get { return _paymentType ?? (_paymentType = DictionaryRegistryHelper.GetEnumValuePairs<PaymentType>()); }
        }

        public List<Quirco.Common.Mvvm.ViewModels.DictionaryEnumItem<GuestCheckoutPostingMode, string>> CheckoutPostingMode
        {
            get { return _checkoutPostingMode ?? (_checkoutPostingMode = DictionaryRegistryHelper.GetEnumValuePairs<GuestCheckoutPostingMode>()); }
        }
        #endregion
    }
}
