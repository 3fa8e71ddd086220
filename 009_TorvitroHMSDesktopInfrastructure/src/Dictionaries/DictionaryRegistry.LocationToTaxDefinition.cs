/*
 * Exposes one dictionary view model per dictionary entity type, from locations through tax
 * definitions, as lazily built properties of the shared registry. Each property builds its
 * dictionary on first read and gives it a lambda that wraps one entity in its item view model
 * together with the registry's shared _context. Each protected Update...Dictionary method takes a
 * sequence of long-keyed entities, casts it to that property's entity type, and hands it to
 * SetItems. Because the update methods go through the properties, an update that arrives before
 * any reader still creates the dictionary first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using CommonServiceLocator;
using Quirco.Common.EF;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.Commands;

using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries
{
    using PrintableForm = Torvitro.HMS.Entities.Dictionaries.PrintableForm;

    public partial class DictionaryRegistry : ViewModel, IDictionaryRegistry
    {
        #region ---- Locations ----

        /// <summary>
        /// Location dictionary; its backing field stays null until the first read, and every later
        /// read returns that same instance.
        /// </summary>
        public DictionaryViewModel<LocationViewModel, Entities.Dictionaries.Location> Location
        {
            get
            {
                // Only the first read gets past the null check, so the factory lambda is captured
                // once per registry and later calls reuse the stored dictionary.
                return _pLocation ?? (_pLocation = new DictionaryViewModel<LocationViewModel, Location>(
                    (model) =>
                    {
                        // Every item view model is built over the same registry-wide _context, so
                        // all location items share it.
                        return new LocationViewModel(model, _context);
                    }));
            }
        }

        /// <summary>
        /// Replaces the location items with the given entities; values must not be null, because
        /// Enumerable.Cast throws ArgumentNullException on a null source.
        /// </summary>
        protected void UpdateLocationDictionary(IEnumerable<IEntity<long>> values)
        {
            // Cast throws InvalidCastException as soon as an element is not a Location, so a mixed
            // sequence fails instead of being filtered; ToList materializes the items before
            // SetItems gets them, and an empty sequence arrives as an empty list.
            Location.SetItems(values.Cast<Location>().ToList(), false);
        }

        #endregion

        #region ---- ManualRateChangeReasons ----

        /// <summary>
        /// Manual rate change reason dictionary, built on the first read and reused afterwards.
        /// </summary>
        public DictionaryViewModel<ManualRateChangeReasonViewModel, Entities.Dictionaries.ManualRateChangeReason> ManualRateChangeReason
        {
            get
            {
                return _pManualRateChangeReason ?? (_pManualRateChangeReason = new DictionaryViewModel<ManualRateChangeReasonViewModel, ManualRateChangeReason>(
                    (model) =>
                    {
                        // The lambda turns one reason entity into its item view model bound to the
                        // shared _context.
                        return new ManualRateChangeReasonViewModel(model, _context);
                    }));
            }
        }

        /// <summary>
        /// Called with a batch of entities; if the property has not been read yet, it creates the
        /// dictionary here first.
        /// </summary>
        protected void UpdateManualRateChangeReasonDictionary(IEnumerable<IEntity<long>> values)
        {
            ManualRateChangeReason.SetItems(values.Cast<ManualRateChangeReason>().ToList(), false);
        }

        #endregion

        #region ---- MarketSegments ----

        /// <summary>
        /// Market segment dictionary, created lazily the same way as the others.
        /// </summary>
        public DictionaryViewModel<MarketSegmentViewModel, Entities.Dictionaries.MarketSegment> MarketSegment
        {
            get
            {
                return _pMarketSegment ?? (_pMarketSegment = new DictionaryViewModel<MarketSegmentViewModel, MarketSegment>(
                    (model) =>
                    {
                        return new MarketSegmentViewModel(model, _context);
                    }));
            }
        }

        /// <summary>
        /// An element of another entity type stops the cast with an exception, so values should
        /// hold only market segments.
        /// </summary>
        protected void UpdateMarketSegmentDictionary(IEnumerable<IEntity<long>> values)
        {
            MarketSegment.SetItems(values.Cast<MarketSegment>().ToList(), false);
        }

        #endregion
        #region ---- OpenCodes ----

        /// <summary>
        /// Open code dictionary, created the first time it is read.
        /// </summary>
        public DictionaryViewModel<OpenCodeViewModel, Entities.Dictionaries.OpenCode> OpenCode
        {
            get
            {
                return _pOpenCode ?? (_pOpenCode = new DictionaryViewModel<OpenCodeViewModel, OpenCode>(
                    (model) =>
                    {
                        return new OpenCodeViewModel(model, _context);
                    }));
            }
        }

        /// <summary>
        /// Replaces the open code items with a list copied from the given sequence.
        /// </summary>
        protected void UpdateOpenCodeDictionary(IEnumerable<IEntity<long>> values)
        {
            OpenCode.SetItems(values.Cast<OpenCode>().ToList(), false);
        }

        #endregion

        #region ---- Packages ----

        /// <summary>
        /// Package dictionary, stored in its backing field after the first read.
        /// </summary>
        public DictionaryViewModel<PackageViewModel, Entities.Dictionaries.Package> Package
        {
            get
            {
                return _pPackage ?? (_pPackage = new DictionaryViewModel<PackageViewModel, Package>(
                    (model) =>
                    {
                        return new PackageViewModel(model, _context);
                    }));
            }
        }

        /// <summary>
        /// Updates the package items; the cast list holds the same entity objects, and only the
        /// list itself is new.
        /// </summary>
        protected void UpdatePackageDictionary(IEnumerable<IEntity<long>> values)
        {
            Package.SetItems(values.Cast<Package>().ToList(), false);
        }

        #endregion

        #region ---- PointOfSales ----

        /// <summary>
        /// Point of sale dictionary, created lazily with a factory over the shared _context.
        /// </summary>
        public DictionaryViewModel<PointOfSaleViewModel, Entities.Dictionaries.PointOfSale> PointOfSale
        {
            get
            {
                return _pPointOfSale ?? (_pPointOfSale = new DictionaryViewModel<PointOfSaleViewModel, PointOfSale>(
                    (model) =>
                    {
                        return new PointOfSaleViewModel(model, _context);
                    }));
            }
        }

        /// <summary>
        /// Replaces the point of sale items; an empty input gives an empty list rather than null.
        /// </summary>
        protected void UpdatePointOfSaleDictionary(IEnumerable<IEntity<long>> values)
        {
            PointOfSale.SetItems(values.Cast<PointOfSale>().ToList(), false);
        }

        #endregion

        #region ---- PrintableForms ----

        /// <summary>
        /// Printable form dictionary; the alias above makes its entity type argument the entity
        /// class.
        /// </summary>
        public DictionaryViewModel<PrintableFormViewModel, Entities.Dictionaries.PrintableForm> PrintableForm
        {
            get
            {
                return _pPrintableForm ?? (_pPrintableForm = new DictionaryViewModel<PrintableFormViewModel, PrintableForm>(
                    (model) =>
                    {
                        return new PrintableFormViewModel(model, _context);
                    }));
            }
        }

        /// <summary>
        /// Casts to the aliased entity type, so the elements must be printable form entities.
        /// </summary>
        protected void UpdatePrintableFormDictionary(IEnumerable<IEntity<long>> values)
        {
            PrintableForm.SetItems(values.Cast<PrintableForm>().ToList(), false);
        }

        #endregion

        #region ---- Properties ----

        /// <summary>
        /// Property dictionary; the member name is an entity type name here, not a C# property
        /// concept.
        /// </summary>
        public DictionaryViewModel<PropertyViewModel, Entities.Dictionaries.Property> Property
        {
            get
            {
                return _pProperty ?? (_pProperty = new DictionaryViewModel<PropertyViewModel, Property>(
                    (model) =>
                    {
                        return new PropertyViewModel(model, _context);
                    }));
            }
        }

        /// <summary>
        /// Replaces the property items; the false argument is passed to SetItems unchanged, just as
        /// in every other update.
        /// </summary>
        protected void UpdatePropertyDictionary(IEnumerable<IEntity<long>> values)
        {
            Property.SetItems(values.Cast<Property>().ToList(), false);
        }

        #endregion

        #region ---- Rates ----

        /// <summary>
        /// Rate dictionary, created once per registry on first access.
        /// </summary>
        public DictionaryViewModel<RateViewModel, Entities.Dictionaries.Rate> Rate
        {
            get
            {
                return _pRate ?? (_pRate = new DictionaryViewModel<RateViewModel, Rate>(
                    (model) =>
                    {
                        return new RateViewModel(model, _context);
                    }));
            }
        }

        /// <summary>
        /// Replaces the rate items with a materialized, cast copy of the input sequence.
        /// </summary>
        protected void UpdateRateDictionary(IEnumerable<IEntity<long>> values)
        {
            Rate.SetItems(values.Cast<Rate>().ToList(), false);
        }

        #endregion

        #region ---- RepairTypes ----

        /// <summary>
        /// Repair type dictionary, created lazily.
        /// </summary>
        public DictionaryViewModel<RepairTypeViewModel, Entities.Dictionaries.RepairType> RepairType
        {
            get
            {
                return _pRepairType ?? (_pRepairType = new DictionaryViewModel<RepairTypeViewModel, RepairType>(
                    (model) =>
                    {
                        return new RepairTypeViewModel(model, _context);
                    }));
            }
        }

        /// <summary>
        /// Updates the repair types; SetItems receives the list only after every element has passed
        /// the cast.
        /// </summary>
        protected void UpdateRepairTypeDictionary(IEnumerable<IEntity<long>> values)
        {
            RepairType.SetItems(values.Cast<RepairType>().ToList(), false);
        }

        #endregion

        #region ---- Reports ----

        /// <summary>
        /// Report dictionary, stored in its backing field after the first read.
        /// </summary>
        public DictionaryViewModel<ReportViewModel, Entities.Dictionaries.Report> Report
        {
            get
            {
                return _pReport ?? (_pReport = new DictionaryViewModel<ReportViewModel, Report>(
                    (model) =>
                    {
                        return new ReportViewModel(model, _context);
                    }));
            }
        }

        /// <summary>
        /// Replaces the report items; a null sequence throws before SetItems runs.
        /// </summary>
        protected void UpdateReportDictionary(IEnumerable<IEntity<long>> values)
        {
            Report.SetItems(values.Cast<Report>().ToList(), false);
        }

        #endregion
        #region ---- RevenueTypes ----

        /// <summary>
        /// Revenue type dictionary, created lazily with the shared _context factory.
        /// </summary>
        public DictionaryViewModel<RevenueTypeViewModel, Entities.Dictionaries.RevenueType> RevenueType
        {
            get
            {
                return _pRevenueType ?? (_pRevenueType = new DictionaryViewModel<RevenueTypeViewModel, RevenueType>(
                    (model) =>
                    {
                        return new RevenueTypeViewModel(model, _context);
                    }));
            }
        }

        /// <summary>
        /// Replaces the revenue type items with the cast list.
        /// </summary>
        protected void UpdateRevenueTypeDictionary(IEnumerable<IEntity<long>> values)
        {
            RevenueType.SetItems(values.Cast<RevenueType>().ToList(), false);
        }

        #endregion

        #region ---- Rooms ----

        /// <summary>
        /// Room dictionary, created the first time it is read.
        /// </summary>
        public DictionaryViewModel<RoomViewModel, Entities.Dictionaries.Room> Room
        {
            get
            {
                return _pRoom ?? (_pRoom = new DictionaryViewModel<RoomViewModel, Room>(
                    (model) =>
                    {
                        return new RoomViewModel(model, _context);
                    }));
            }
        }

        /// <summary>
        /// Updates the room items; reading Room here creates the dictionary if no caller has asked
        /// for it yet.
        /// </summary>
        protected void UpdateRoomDictionary(IEnumerable<IEntity<long>> values)
        {
            Room.SetItems(values.Cast<Room>().ToList(), false);
        }

        #endregion

        #region ---- RoomTypes ----

        /// <summary>
        /// Room type dictionary, built lazily and reused afterwards.
        /// </summary>
        public DictionaryViewModel<RoomTypeViewModel, Entities.Dictionaries.RoomType> RoomType
        {
            get
            {
                return _pRoomType ?? (_pRoomType = new DictionaryViewModel<RoomTypeViewModel, RoomType>(
                    (model) =>
                    {
                        return new RoomTypeViewModel(model, _context);
                    }));
            }
        }

        /// <summary>
        /// Replaces the room type items; elements of any other entity type make the cast throw.
        /// </summary>
        protected void UpdateRoomTypeDictionary(IEnumerable<IEntity<long>> values)
        {
            RoomType.SetItems(values.Cast<RoomType>().ToList(), false);
        }

        #endregion

        #region ---- RoomTypeCategories ----

        /// <summary>
        /// Room type category dictionary, created on first access.
        /// </summary>
        public DictionaryViewModel<RoomTypeCategoryViewModel, Entities.Dictionaries.RoomTypeCategory> RoomTypeCategory
        {
            get
            {
                return _pRoomTypeCategory ?? (_pRoomTypeCategory = new DictionaryViewModel<RoomTypeCategoryViewModel, RoomTypeCategory>(
                    (model) =>
                    {
                        return new RoomTypeCategoryViewModel(model, _context);
                    }));
            }
        }

        /// <summary>
        /// Replaces the room type category items from the given long-keyed entities.
        /// </summary>
        protected void UpdateRoomTypeCategoryDictionary(IEnumerable<IEntity<long>> values)
        {
            RoomTypeCategory.SetItems(values.Cast<RoomTypeCategory>().ToList(), false);
        }

        #endregion

        #region ---- RoomTypeClasses ----

        /// <summary>
        /// Room type class dictionary, stored in its backing field after the first read.
        /// </summary>
        public DictionaryViewModel<RoomTypeClassViewModel, Entities.Dictionaries.RoomTypeClass> RoomTypeClass
        {
            get
            {
                return _pRoomTypeClass ?? (_pRoomTypeClass = new DictionaryViewModel<RoomTypeClassViewModel, RoomTypeClass>(
                    (model) =>
                    {
                        return new RoomTypeClassViewModel(model, _context);
                    }));
            }
        }

        /// <summary>
        /// Replaces the room type class items with a materialized, cast copy.
        /// </summary>
        protected void UpdateRoomTypeClassDictionary(IEnumerable<IEntity<long>> values)
        {
            RoomTypeClass.SetItems(values.Cast<RoomTypeClass>().ToList(), false);
        }

        #endregion

        #region ---- SeasonCodes ----

        /// <summary>
        /// Season code dictionary, created lazily.
        /// </summary>
        public DictionaryViewModel<SeasonCodeViewModel, Entities.Dictionaries.SeasonCode> SeasonCode
        {
            get
            {
                return _pSeasonCode ?? (_pSeasonCode = new DictionaryViewModel<SeasonCodeViewModel, SeasonCode>(
                    (model) =>
                    {
                        return new SeasonCodeViewModel(model, _context);
                    }));
            }
        }

        /// <summary>
        /// Replaces the season code items; an empty sequence leaves the dictionary with an empty
        /// list.
        /// </summary>
        protected void UpdateSeasonCodeDictionary(IEnumerable<IEntity<long>> values)
        {
            SeasonCode.SetItems(values.Cast<SeasonCode>().ToList(), false);
        }

        #endregion

        #region ---- ServiceGroups ----

        /// <summary>
        /// Service group dictionary, created the first time it is read.
        /// </summary>
        public DictionaryViewModel<ServiceGroupViewModel, Entities.Dictionaries.ServiceGroup> ServiceGroup
        {
            get
            {
                return _pServiceGroup ?? (_pServiceGroup = new DictionaryViewModel<ServiceGroupViewModel, ServiceGroup>(
                    (model) =>
                    {
                        return new ServiceGroupViewModel(model, _context);
                    }));
            }
        }

        /// <summary>
        /// Replaces the service group items after casting each element.
        /// </summary>
        protected void UpdateServiceGroupDictionary(IEnumerable<IEntity<long>> values)
        {
            ServiceGroup.SetItems(values.Cast<ServiceGroup>().ToList(), false);
        }

        #endregion
        #region ---- ServiceItems ----

        /// <summary>
        /// Service item dictionary, built lazily over the shared _context.
        /// </summary>
        public DictionaryViewModel<ServiceItemViewModel, Entities.Dictionaries.ServiceItem> ServiceItem
        {
            get
            {
                return _pServiceItem ?? (_pServiceItem = new DictionaryViewModel<ServiceItemViewModel, ServiceItem>(
                    (model) =>
                    {
                        return new ServiceItemViewModel(model, _context);
                    }));
            }
        }

        /// <summary>
        /// Replaces the service item items; the input is enumerated exactly once, by ToList.
        /// </summary>
        protected void UpdateServiceItemDictionary(IEnumerable<IEntity<long>> values)
        {
            ServiceItem.SetItems(values.Cast<ServiceItem>().ToList(), false);
        }

        #endregion

        #region ---- StandardFolioPockets ----

        /// <summary>
        /// Standard folio pocket dictionary, created on first access and reused afterwards.
        /// </summary>
        public DictionaryViewModel<StandardFolioPocketViewModel, Entities.Dictionaries.StandardFolioPocket> StandardFolioPocket
        {
            get
            {
                return _pStandardFolioPocket ?? (_pStandardFolioPocket = new DictionaryViewModel<StandardFolioPocketViewModel, StandardFolioPocket>(
                    (model) =>
                    {
                        return new StandardFolioPocketViewModel(model, _context);
                    }));
            }
        }

        /// <summary>
        /// Replaces the standard folio pocket items with the cast list.
        /// </summary>
        protected void UpdateStandardFolioPocketDictionary(IEnumerable<IEntity<long>> values)
        {
            StandardFolioPocket.SetItems(values.Cast<StandardFolioPocket>().ToList(), false);
        }

        #endregion

        #region ---- Tags ----

        /// <summary>
        /// Tag dictionary, stored in its backing field after the first read.
        /// </summary>
        public DictionaryViewModel<TagViewModel, Entities.Dictionaries.Tag> Tag
        {
            get
            {
                return _pTag ?? (_pTag = new DictionaryViewModel<TagViewModel, Tag>(
                    (model) =>
                    {
                        return new TagViewModel(model, _context);
                    }));
            }
        }

        /// <summary>
        /// Replaces the tag items; the elements must be tags, not tag groups, or the cast throws.
        /// </summary>
        protected void UpdateTagDictionary(IEnumerable<IEntity<long>> values)
        {
            Tag.SetItems(values.Cast<Tag>().ToList(), false);
        }

        #endregion

        #region ---- TagGroups ----

        /// <summary>
        /// Tag group dictionary, created lazily like the tag dictionary but held in its own backing
        /// field.
        /// </summary>
        public DictionaryViewModel<TagGroupViewModel, Entities.Dictionaries.TagGroup> TagGroup
        {
            get
            {
                return _pTagGroup ?? (_pTagGroup = new DictionaryViewModel<TagGroupViewModel, TagGroup>(
                    (model) =>
                    {
                        return new TagGroupViewModel(model, _context);
                    }));
            }
        }

        /// <summary>
        /// Replaces the tag group items with a materialized, cast copy.
        /// </summary>
        protected void UpdateTagGroupDictionary(IEnumerable<IEntity<long>> values)
        {
            TagGroup.SetItems(values.Cast<TagGroup>().ToList(), false);
        }

        #endregion

        #region ---- TaxDefinitions ----

        /// <summary>
        /// Tax definition dictionary, created the first time it is read; within this class, no
        /// method here refills its items.
        /// </summary>
        public DictionaryViewModel<TaxDefinitionViewModel, Entities.Dictionaries.TaxDefinition> TaxDefinition
        {
            get
            {
                return _pTaxDefinition ?? (_pTaxDefinition = new DictionaryViewModel<TaxDefinitionViewModel, TaxDefinition>(
                    (model) =>
                    {
                        // Each tax definition is wrapped in its item view model with the same
                        // shared _context as every other dictionary.
                        return new TaxDefinitionViewModel(model, _context);
                    }));
            }
        }

        #endregion

    }
}
