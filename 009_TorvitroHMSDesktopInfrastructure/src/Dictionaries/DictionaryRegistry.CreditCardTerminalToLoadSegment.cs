/*
 * Holds one slice of the dictionary registry: for each of twenty-two lookup entity kinds, from
 * credit card terminals to load segments, a lazily built dictionary view model and a protected
 * method that refills it. Each getter creates its DictionaryViewModel on first access and caches
 * it in a backing field. It hands the dictionary a factory that wraps each entity in its item view
 * model bound to the shared _context. Each Update method takes a batch of long-keyed entities,
 * casts them to the concrete type and passes the list to SetItems, so calling it first also
 * creates the dictionary. The Currency alias pins that name to the entities type.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.EF;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries
{
    using Currency = Torvitro.HMS.Entities.Dictionaries.Currency;

    // ReSharper disable UnusedAutoPropertyAccessor.Global
    public partial class DictionaryRegistry : ViewModel, IDictionaryRegistry
    {
        /// <summary>
        /// The first read finds the backing field null, builds the dictionary and stores it. Every
        /// later read returns that same instance, so bindings and update calls share one object.
        /// The lambda is only a factory: item view models are made when the dictionary invokes it
        /// for a model, and each gets the registry's _context.
        /// </summary>
        public DictionaryViewModel<CreditCardTerminalViewModel, CreditCardTerminal> CreditCardTerminal =>
          _pCreditCardTerminal ?? (_pCreditCardTerminal = new DictionaryViewModel<CreditCardTerminalViewModel, CreditCardTerminal>(model => new CreditCardTerminalViewModel(model, _context)));

        /// <summary>
        /// Replaces the terminal items from a generic batch. Callers must pass only
        /// CreditCardTerminal entities, because the signature accepts any IEntity&lt;long&gt;;
        /// every Update method here shares this shape.
        /// </summary>
        protected void UpdateCreditCardTerminalDictionary(IEnumerable<IEntity<long>> values)
        {
            // Cast throws InvalidCastException at the first element of another type, and ToList
            // forces that before SetItems runs, so a mixed batch leaves the items untouched. A
            // null values throws ArgumentNullException. ToList snapshots the input, so three
            // terminals become a fixed three-item list that later source changes don't reach.
            CreditCardTerminal.SetItems(values.Cast<CreditCardTerminal>().ToList(), false);
        }

        /// <summary>
        /// Same lazy pattern: built once on first read, then reused.
        /// </summary>
        public DictionaryViewModel<CreditCardTypeViewModel, CreditCardType> CreditCardType =>
          _pCreditCardType ?? (_pCreditCardType = new DictionaryViewModel<CreditCardTypeViewModel, CreditCardType>(model => new CreditCardTypeViewModel(model, _context)));

        /// <summary>
        /// Expects only CreditCardType entities; anything else fails in the cast below.
        /// </summary>
        protected void UpdateCreditCardTypeDictionary(IEnumerable<IEntity<long>> values)
        {
            // The list is fully built before SetItems, so a bad element aborts the update.
            CreditCardType.SetItems(values.Cast<CreditCardType>().ToList(), false);
        }

        /// <summary>
        /// Created on first access, including first access through the update method below.
        /// </summary>
        public DictionaryViewModel<CreditLimitViewModel, CreditLimit> CreditLimit =>
          _pCreditLimit ?? (_pCreditLimit = new DictionaryViewModel<CreditLimitViewModel, CreditLimit>(model => new CreditLimitViewModel(model, _context)));

        protected void UpdateCreditLimitDictionary(IEnumerable<IEntity<long>> values)
        {
            // Casts and materializes the batch, then hands it to the dictionary with the same
            // false flag as the others.
            CreditLimit.SetItems(values.Cast<CreditLimit>().ToList(), false);
        }

        /// <summary>
        /// Currency here is the aliased entities type, both in the generic argument and in the
        /// factory's model.
        /// </summary>
        public DictionaryViewModel<CurrencyViewModel, Currency> Currency =>
          _pCurrency ?? (_pCurrency = new DictionaryViewModel<CurrencyViewModel, Currency>(model => new CurrencyViewModel(model, _context)));

        protected void UpdateCurrencyDictionary(IEnumerable<IEntity<long>> values)
        {
            // The cast also targets the aliased entities Currency, so other Currency types fail
            // here.
            Currency.SetItems(values.Cast<Currency>().ToList(), false);
        }

        /// <summary>
        /// Item view models for custom fields get the same shared _context as every other
        /// dictionary.
        /// </summary>
        public DictionaryViewModel<CustomFieldViewModel, CustomField> CustomField =>
          _pCustomField ?? (_pCustomField = new DictionaryViewModel<CustomFieldViewModel, CustomField>(model => new CustomFieldViewModel(model, _context)));

        protected void UpdateCustomFieldDictionary(IEnumerable<IEntity<long>> values)
        {
            // An empty batch gives an empty list, which is still passed to SetItems.
            CustomField.SetItems(values.Cast<CustomField>().ToList(), false);
        }

        /// <summary>
        /// Lazily created day type dictionary, cached after the first read.
        /// </summary>
        public DictionaryViewModel<DayTypeViewModel, DayType> DayType =>
          _pDayType ?? (_pDayType = new DictionaryViewModel<DayTypeViewModel, DayType>(model => new DayTypeViewModel(model, _context)));

        protected void UpdateDayTypeDictionary(IEnumerable<IEntity<long>> values)
        {
            DayType.SetItems(values.Cast<DayType>().ToList(), false);
        }

        /// <summary>
        /// Department entries are wrapped one by one through the factory lambda.
        /// </summary>
        public DictionaryViewModel<DepartmentViewModel, Department> Department =>
          _pDepartment ?? (_pDepartment = new DictionaryViewModel<DepartmentViewModel, Department>(model => new DepartmentViewModel(model, _context)));

        protected void UpdateDepartmentDictionary(IEnumerable<IEntity<long>> values)
        {
            Department.SetItems(values.Cast<Department>().ToList(), false);
        }

        /// <summary>
        /// Discount dictionary, built once and reused across refreshes.
        /// </summary>
        public DictionaryViewModel<DiscountViewModel, Discount> Discount =>
          _pDiscount ?? (_pDiscount = new DictionaryViewModel<DiscountViewModel, Discount>(model => new DiscountViewModel(model, _context)));

        protected void UpdateDiscountDictionary(IEnumerable<IEntity<long>> values)
        {
            Discount.SetItems(values.Cast<Discount>().ToList(), false);
        }

        /// <summary>
        /// Each read after the first returns the cached document type dictionary.
        /// </summary>
        public DictionaryViewModel<DocumentTypeViewModel, DocumentType> DocumentType =>
          _pDocumentType ?? (_pDocumentType = new DictionaryViewModel<DocumentTypeViewModel, DocumentType>(model => new DocumentTypeViewModel(model, _context)));

        protected void UpdateDocumentTypeDictionary(IEnumerable<IEntity<long>> values)
        {
            DocumentType.SetItems(values.Cast<DocumentType>().ToList(), false);
        }

        /// <summary>
        /// Entity type dictionary; creation waits for the first read or update call.
        /// </summary>
        public DictionaryViewModel<EntityTypeViewModel, EntityType> EntityType =>
          _pEntityType ?? (_pEntityType = new DictionaryViewModel<EntityTypeViewModel, EntityType>(model => new EntityTypeViewModel(model, _context)));

        protected void UpdateEntityTypeDictionary(IEnumerable<IEntity<long>> values)
        {
            EntityType.SetItems(values.Cast<EntityType>().ToList(), false);
        }

        /// <summary>
        /// Entry goal items are wrapped with the shared _context like the rest.
        /// </summary>
        public DictionaryViewModel<EntryGoalViewModel, EntryGoal> EntryGoal =>
          _pEntryGoal ?? (_pEntryGoal = new DictionaryViewModel<EntryGoalViewModel, EntryGoal>(model => new EntryGoalViewModel(model, _context)));

        protected void UpdateEntryGoalDictionary(IEnumerable<IEntity<long>> values)
        {
            EntryGoal.SetItems(values.Cast<EntryGoal>().ToList(), false);
        }

        /// <summary>
        /// Event type dictionary follows the same create-once getter.
        /// </summary>
        public DictionaryViewModel<EventTypeViewModel, EventType> EventType =>
          _pEventType ?? (_pEventType = new DictionaryViewModel<EventTypeViewModel, EventType>(model => new EventTypeViewModel(model, _context)));

        protected void UpdateEventTypeDictionary(IEnumerable<IEntity<long>> values)
        {
            EventType.SetItems(values.Cast<EventType>().ToList(), false);
        }

        /// <summary>
        /// Exposure dictionary, lazily created and then reused.
        /// </summary>
        public DictionaryViewModel<ExposureViewModel, Exposure> Exposure =>
          _pExposure ?? (_pExposure = new DictionaryViewModel<ExposureViewModel, Exposure>(model => new ExposureViewModel(model, _context)));

        protected void UpdateExposureDictionary(IEnumerable<IEntity<long>> values)
        {
            Exposure.SetItems(values.Cast<Exposure>().ToList(), false);
        }

        /// <summary>
        /// External devices and their interfaces below are separate dictionaries with separate
        /// backing fields.
        /// </summary>
        public DictionaryViewModel<ExternalDeviceViewModel, ExternalDevice> ExternalDevice =>
          _pExternalDevice ?? (_pExternalDevice = new DictionaryViewModel<ExternalDeviceViewModel, ExternalDevice>(model => new ExternalDeviceViewModel(model, _context)));

        protected void UpdateExternalDeviceDictionary(IEnumerable<IEntity<long>> values)
        {
            ExternalDevice.SetItems(values.Cast<ExternalDevice>().ToList(), false);
        }

        /// <summary>
        /// Interface dictionary is distinct from the device dictionary above, so refilling one
        /// leaves the other as is.
        /// </summary>
        public DictionaryViewModel<ExternalDeviceInterfaceViewModel, ExternalDeviceInterface> ExternalDeviceInterface =>
          _pExternalDeviceInterface ?? (_pExternalDeviceInterface = new DictionaryViewModel<ExternalDeviceInterfaceViewModel, ExternalDeviceInterface>(model => new ExternalDeviceInterfaceViewModel(model, _context)));

        protected void UpdateExternalDeviceInterfaceDictionary(IEnumerable<IEntity<long>> values)
        {
            ExternalDeviceInterface.SetItems(values.Cast<ExternalDeviceInterface>().ToList(), false);
        }

        /// <summary>
        /// Fiscal printer dictionary, created on first access.
        /// </summary>
        public DictionaryViewModel<FiscalPrinterViewModel, FiscalPrinter> FiscalPrinter =>
          _pFiscalPrinter ?? (_pFiscalPrinter = new DictionaryViewModel<FiscalPrinterViewModel, FiscalPrinter>(model => new FiscalPrinterViewModel(model, _context)));

        protected void UpdateFiscalPrinterDictionary(IEnumerable<IEntity<long>> values)
        {
            FiscalPrinter.SetItems(values.Cast<FiscalPrinter>().ToList(), false);
        }

        /// <summary>
        /// Geo code items are wrapped lazily by the factory.
        /// </summary>
        public DictionaryViewModel<GeoCodeViewModel, GeoCode> GeoCode =>
          _pGeoCode ?? (_pGeoCode = new DictionaryViewModel<GeoCodeViewModel, GeoCode>(model => new GeoCodeViewModel(model, _context)));

        protected void UpdateGeoCodeDictionary(IEnumerable<IEntity<long>> values)
        {
            GeoCode.SetItems(values.Cast<GeoCode>().ToList(), false);
        }

        /// <summary>
        /// Guarantee kind dictionary uses the same lazy, cached construction.
        /// </summary>
        public DictionaryViewModel<GuaranteeKindViewModel, GuaranteeKind> GuaranteeKind =>
          _pGuaranteeKind ?? (_pGuaranteeKind = new DictionaryViewModel<GuaranteeKindViewModel, GuaranteeKind>(model => new GuaranteeKindViewModel(model, _context)));

        protected void UpdateGuaranteeKindDictionary(IEnumerable<IEntity<long>> values)
        {
            GuaranteeKind.SetItems(values.Cast<GuaranteeKind>().ToList(), false);
        }

        /// <summary>
        /// Guest class dictionary, cached after the first read.
        /// </summary>
        public DictionaryViewModel<GuestClassViewModel, GuestClass> GuestClass =>
          _pGuestClass ?? (_pGuestClass = new DictionaryViewModel<GuestClassViewModel, GuestClass>(model => new GuestClassViewModel(model, _context)));

        protected void UpdateGuestClassDictionary(IEnumerable<IEntity<long>> values)
        {
            GuestClass.SetItems(values.Cast<GuestClass>().ToList(), false);
        }

        /// <summary>
        /// Invoice type dictionary, built once on demand.
        /// </summary>
        public DictionaryViewModel<InvoiceTypeViewModel, InvoiceType> InvoiceType =>
          _pInvoiceType ?? (_pInvoiceType = new DictionaryViewModel<InvoiceTypeViewModel, InvoiceType>(model => new InvoiceTypeViewModel(model, _context)));

        protected void UpdateInvoiceTypeDictionary(IEnumerable<IEntity<long>> values)
        {
            InvoiceType.SetItems(values.Cast<InvoiceType>().ToList(), false);
        }

        /// <summary>
        /// Language dictionary, created on first read and then shared.
        /// </summary>
        public DictionaryViewModel<LanguageViewModel, Language> Language =>
          _pLanguage ?? (_pLanguage = new DictionaryViewModel<LanguageViewModel, Language>(model => new LanguageViewModel(model, _context)));

        protected void UpdateLanguageDictionary(IEnumerable<IEntity<long>> values)
        {
            Language.SetItems(values.Cast<Language>().ToList(), false);
        }

        /// <summary>
        /// Load segment dictionary, the last of this slice, built lazily like the others.
        /// </summary>
        public DictionaryViewModel<LoadSegmentViewModel, LoadSegment> LoadSegment =>
          _pLoadSegment ?? (_pLoadSegment = new DictionaryViewModel<LoadSegmentViewModel, LoadSegment>(model => new LoadSegmentViewModel(model, _context)));

        protected void UpdateLoadSegmentDictionary(IEnumerable<IEntity<long>> values)
        {
            // As with the other updates, a wrong element type throws before SetItems changes
            // anything.
            LoadSegment.SetItems(values.Cast<LoadSegment>().ToList(), false);
        }
    }
    // ReSharper restore UnusedAutoPropertyAccessor.Global
}
