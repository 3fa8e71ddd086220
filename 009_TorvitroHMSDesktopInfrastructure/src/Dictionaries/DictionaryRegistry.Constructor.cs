/*
 * Builds a lookup from entity type names to update routines, so code holding only a type name can
 * pick the matching routine for a sequence of entities. The protected constructor fills the
 * `_registry` table, mapping the full name of each entity type to one `Update...Dictionary`
 * method. Because each key is produced by `typeof(...).ToString()`, lookups must use the same full
 * name, with its namespace, and not the short class name. `_allDictionaries`, also keyed by
 * strings, and the shared `Log` logger are declared alongside, for use elsewhere in the partial
 * class.
 */
using System;
using System.Collections.Generic;
using Common.Logging;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Base;
using Quirco.Common.EF;
using Quirco.Common.Mvvm.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Store;
using Torvitro.HMS.Entities.Tasks;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries
{
    using Currency = Torvitro.HMS.Entities.Dictionaries.Currency;
    using PrintableForm = Torvitro.HMS.Entities.Dictionaries.PrintableForm;
    using User = Quirco.Common.Entities.Security.User;

    public partial class DictionaryRegistry : ViewModel, IDictionaryRegistry
    {
        #region Constructor

        /// <summary>
        /// Protected, so instances come only from derived classes or from inside this class. Field
        /// initializers run before this body, so `_registry` already exists when the entries are
        /// added. `Dictionary.Add` throws `ArgumentException` on a repeated key, so listing one
        /// type twice would make construction fail.
        /// </summary>
        protected DictionaryRegistry()
        {
            // Each method group becomes an `Action<IEnumerable<IEntity<long>>>` bound to this
            // instance. The key is the namespace-qualified name, so a lookup by the bare name
            // "ServiceItemPrice" would not find it.
            _registry.Add(typeof (ServiceItemPrice).ToString(), UpdateServiceItemPriceDictionary);
            _registry.Add(typeof (AccessArea).ToString(), UpdateAccessAreaDictionary);
            _registry.Add(typeof (BookingSource).ToString(), UpdateBookingSourceDictionary);
            _registry.Add(typeof (BusinessUnit).ToString(), UpdateBusinessUnitDictionary);
            _registry.Add(typeof (CancellationReason).ToString(), UpdateCancellationReasonDictionary);
            _registry.Add(typeof (CleaningRefusalType).ToString(), UpdateCleaningRefusalTypeDictionary);
            _registry.Add(typeof (CleaningType).ToString(), UpdateCleaningTypeDictionary);
            _registry.Add(typeof (Country).ToString(), UpdateCountryDictionary);
            _registry.Add(typeof (CountryType).ToString(), UpdateCountryTypeDictionary);
            _registry.Add(typeof (CreditCardTerminal).ToString(), UpdateCreditCardTerminalDictionary);
            _registry.Add(typeof (CreditCardType).ToString(), UpdateCreditCardTypeDictionary);
            _registry.Add(typeof (CreditLimit).ToString(), UpdateCreditLimitDictionary);
            // `Currency` resolves through the using alias above, so the key is
            // "Torvitro.HMS.Entities.Dictionaries.Currency". If the alias is changed, a different
            // type's name becomes the key, and lookups using the old name stop matching.
            _registry.Add(typeof (Currency).ToString(), UpdateCurrencyDictionary);
            _registry.Add(typeof (CustomField).ToString(), UpdateCustomFieldDictionary);
            _registry.Add(typeof (DayType).ToString(), UpdateDayTypeDictionary);
            _registry.Add(typeof (Department).ToString(), UpdateDepartmentDictionary);
            _registry.Add(typeof (Discount).ToString(), UpdateDiscountDictionary);
            _registry.Add(typeof (DocumentType).ToString(), UpdateDocumentTypeDictionary);
            _registry.Add(typeof (EntityType).ToString(), UpdateEntityTypeDictionary);
            _registry.Add(typeof (EntryGoal).ToString(), UpdateEntryGoalDictionary);
            _registry.Add(typeof (EventType).ToString(), UpdateEventTypeDictionary);
            _registry.Add(typeof (Exposure).ToString(), UpdateExposureDictionary);
            _registry.Add(typeof (ExternalDevice).ToString(), UpdateExternalDeviceDictionary);
            _registry.Add(typeof (ExternalDeviceInterface).ToString(), UpdateExternalDeviceInterfaceDictionary);
            _registry.Add(typeof (FiscalPrinter).ToString(), UpdateFiscalPrinterDictionary);
            _registry.Add(typeof (GeoCode).ToString(), UpdateGeoCodeDictionary);
            _registry.Add(typeof (GuaranteeKind).ToString(), UpdateGuaranteeKindDictionary);
            _registry.Add(typeof (GuestClass).ToString(), UpdateGuestClassDictionary);
            _registry.Add(typeof (InvoiceType).ToString(), UpdateInvoiceTypeDictionary);
            _registry.Add(typeof (Language).ToString(), UpdateLanguageDictionary);
            _registry.Add(typeof (LoadSegment).ToString(), UpdateLoadSegmentDictionary);
            _registry.Add(typeof (Location).ToString(), UpdateLocationDictionary);
            _registry.Add(typeof (ManualRateChangeReason).ToString(), UpdateManualRateChangeReasonDictionary);
            _registry.Add(typeof (MarketSegment).ToString(), UpdateMarketSegmentDictionary);
            _registry.Add(typeof (OpenCode).ToString(), UpdateOpenCodeDictionary);
            _registry.Add(typeof (Package).ToString(), UpdatePackageDictionary);
            _registry.Add(typeof (PointOfSale).ToString(), UpdatePointOfSaleDictionary);
            // `PrintableForm` is also pinned by an alias to the `Entities.Dictionaries` type, so
            // its key carries that namespace.
            _registry.Add(typeof (PrintableForm).ToString(), UpdatePrintableFormDictionary);
            _registry.Add(typeof (Property).ToString(), UpdatePropertyDictionary);
            _registry.Add(typeof (Rate).ToString(), UpdateRateDictionary);
            _registry.Add(typeof (RepairType).ToString(), UpdateRepairTypeDictionary);
            _registry.Add(typeof (Report).ToString(), UpdateReportDictionary);
            _registry.Add(typeof (RevenueType).ToString(), UpdateRevenueTypeDictionary);
            _registry.Add(typeof (Room).ToString(), UpdateRoomDictionary);
            _registry.Add(typeof (RoomType).ToString(), UpdateRoomTypeDictionary);
            _registry.Add(typeof (RoomTypeCategory).ToString(), UpdateRoomTypeCategoryDictionary);
            _registry.Add(typeof (RoomTypeClass).ToString(), UpdateRoomTypeClassDictionary);
            _registry.Add(typeof (SeasonCode).ToString(), UpdateSeasonCodeDictionary);
            _registry.Add(typeof (ServiceGroup).ToString(), UpdateServiceGroupDictionary);
            _registry.Add(typeof (ServiceItem).ToString(), UpdateServiceItemDictionary);
            _registry.Add(typeof (StandardFolioPocket).ToString(), UpdateStandardFolioPocketDictionary);
            _registry.Add(typeof (Tag).ToString(), UpdateTagDictionary);
            _registry.Add(typeof (TagGroup).ToString(), UpdateTagGroupDictionary);
            _registry.Add(typeof (TaxDefinition).ToString(), UpdateTaxDefinitionDictionary);
            _registry.Add(typeof (TaxSchema).ToString(), UpdateTaxSchemaDictionary);
            _registry.Add(typeof (TrackCode).ToString(), UpdateTrackCodeDictionary);
            _registry.Add(typeof (TransactionCode).ToString(), UpdateTransactionCodeDictionary);
            _registry.Add(typeof (TransactionType).ToString(), UpdateTransactionTypeDictionary);
            _registry.Add(typeof (TransactionTypeGroup).ToString(), UpdateTransactionTypeGroupDictionary);
            _registry.Add(typeof (VisaType).ToString(), UpdateVisaTypeDictionary);
            _registry.Add(typeof (VisitPurpose).ToString(), UpdateVisitPurposeDictionary);
            _registry.Add(typeof (WaitList).ToString(), UpdateWaitListDictionary);
            _registry.Add(typeof (Workstation).ToString(), UpdateWorkstationDictionary);
			// These types come from the `Entities.Store` and `Entities.Tasks` namespaces imported
			// above, and their keys carry those namespaces.
			_registry.Add(typeof (ConsumableMaterial).ToString(), UpdateConsumableMaterialDictionary);
			_registry.Add(typeof (Store).ToString(), UpdateStoreDictionary);
			_registry.Add(typeof (TaskType).ToString(), UpdateTaskTypeDictionary);
			// `Role` comes from the `Quirco.Common.Entities.Security` namespace, so its key starts
			// with that prefix rather than `Torvitro.HMS.Entities`.
			_registry.Add(typeof (Role).ToString(), UpdateRoleDictionary);
			// `User` is aliased to the security entity, so the key is
			// "Quirco.Common.Entities.Security.User".
			_registry.Add(typeof (User).ToString(), UpdateUserDictionary);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Static and not readonly: one logger is shared by every instance, and any code with
        /// access to the class can replace it.
        /// </summary>
        protected static ILog Log = LogManager.GetLogger(typeof(DictionaryRegistry));

        /// <summary>
        /// Readonly fixes only the reference; its contents can still change. Keys are strings, so
        /// they match only if they are built the same way as in `_registry`.
        /// </summary>
        private readonly Dictionary<string, IEnumerable<IEntity<long>>> _allDictionaries = new Dictionary<string, IEnumerable<IEntity<long>>>();
        /// <summary>
        /// Maps a full type name to the routine that takes that type's entities. It is filled once
        /// in the constructor, and the `readonly` reference cannot be swapped afterwards.
        /// </summary>
        private readonly Dictionary<string, Action<IEnumerable<IEntity<long>>>> _registry = new Dictionary<string, Action<IEnumerable<IEntity<long>>>>();

        #endregion
	}
}
