/*
 * Declares the Entity Framework database context for the hotel management data, where each public
 * DbSet property exposes one entity type for querying, adding and removing through the context.
 * The sets are grouped into regions such as rates, reservations, folios, security, channels, store
 * and tasks. The class is partial and derives from RepositoryContext, so these sets join the
 * members declared in its other parts and in the base class. It also implements
 * ITorvitroUnitOfWork and ISecurityDbContext, so any interface member met by a property here must
 * keep that property's name, type and public accessors.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Availability;
using Torvitro.HMS.Entities.Cache;
using Torvitro.HMS.Entities.Channels;
using Torvitro.HMS.Entities.Store;
using Torvitro.HMS.Entities.Tasks;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.EF.Security;
using Quirco.Common.Entities.Logging;
using UserProfile = Torvitro.HMS.Entities.UserProfile;

namespace Torvitro.HMS.DAL.EF
{
    using Quirco.Common.Entities.Security;
    using System.Data.Entity;

    public partial class TorvitroContext : RepositoryContext, ITorvitroUnitOfWork, ISecurityDbContext
    {
        #region Dictionaries

        /// <summary>
        /// Entity Framework's DbContext fills DbSet properties that have a public setter when the
        /// context is built. That is why every set here keeps { get; set; }, and dropping the
        /// setter would leave such a property unassigned.
        /// </summary>
        public DbSet<CustomFieldValue> CustomFieldValues { get; set; }
        /// <summary>
        /// Here the property and its entity type share one name. C# allows this and works out from
        /// context whether PropertyCalendar means the property or the type, so code inside this
        /// class can refer to both. Code elsewhere reaches the set by this exact singular name.
        /// </summary>
        public DbSet<PropertyCalendar> PropertyCalendar { get; set; }
        public DbSet<PropertyManagementCalendar> PropertyManagementCalendar { get; set; }
        public DbSet<PropertyCalendarLoadSegment> PropertyCalendarLoadSegment { get; set; }
        public DbSet<PropertyManagementBlockedRatesCalendar> PropertyManagementBlockedRatesCalendar { get; set; }
        public DbSet<PropertyManagementOverbookingLimitCalendar> PropertyManagementOverbookingLimitCalendar { get; set; }
        public DbSet<PropertyManagementBlockedRoomTypesCalendar> PropertyManagementBlockedRoomTypesCalendar { get; set; }
        public DbSet<PropertyManagementNumDaysToReleaseReservationCalendar> PropertyManagementNumDaysToReleaseReservationCalendar { get; set; }

        public DbSet<TaxSchema> TaxSchemas { get; set; }
        public DbSet<TaxDefinition> TaxDefinitions { get; set; }
        /// <summary>
        /// The property name TaxTransactions differs from its entity type TaxTransactionDefinition.
        /// Queries through this set yield TaxTransactionDefinition objects, not the Transaction
        /// entities exposed by Transactions further down.
        /// </summary>
        public DbSet<TaxTransactionDefinition> TaxTransactions { get; set; }
        public DbSet<SeasonCode> SeasonCodes { get; set; }
        public DbSet<DayType> DayTypes { get; set; }
        public DbSet<Rate> Rates { get; set; }
        public DbSet<RateStayPeriod> RateStayPeriods { get; set; }
        public DbSet<RateApplicablePackage> RateApplicablePackages { get; set; }
        public DbSet<RateApplicableRoomType> RateApplicableRoomTypes { get; set; }
        public DbSet<GuestClass> GuestClasses { get; set; }
        public DbSet<RateVariant> RateVariants { get; set; }
        public DbSet<RateVariantRateStayPeriod> RateVariantRateStayPeriods { get; set; }
        public DbSet<RateVariantDayType> RateVariantDayTypes { get; set; }
        public DbSet<RateVariantLoadSegment> RateVariantLoadSegments { get; set; }
        public DbSet<RateVariantSeasonCode> RateVariantSeasonCodes { get; set; }
        public DbSet<RateVariantMatrixRow> RateVariantMatrixRows { get; set; }
        public DbSet<RateVariantMatrixRowPackage> RateVariantMatrixRowPackages { get; set; }
        public DbSet<RateVariantMatrixColumn> RateVariantMatrixColumns { get; set; }
        public DbSet<RateVariantMatrixCell> RateVariantMatrixCells { get; set; }
        public DbSet<RateVariantPackageItemPrice> RateVariantPackageItemPrices { get; set; }
        public DbSet<CreditLimit> CreditLimits { get; set; }

        // Services
        public DbSet<ServiceGroup> ServiceGroups { get; set; }
        public DbSet<ServiceItem> ServiceItems { get; set; }
        public DbSet<ServiceItemPointOfSale> ServiceItemPointOfSales { get; set; }
        public DbSet<ServiceItemReleaseFact> ServiceItemReleaseFacts { get; set; }
        public DbSet<PointOfSale> PointOfSales { get; set; }
        public DbSet<ServiceItemVariant> ServiceItemVariants { get; set; }
        public DbSet<Package> Packages { get; set; }
        public DbSet<PackageItem> PackageItems { get; set; }
        public DbSet<Service> Services { get; set; }

        // Cashiering
        public DbSet<CreditCardType> CreditCardTypes { get; set; }
        public DbSet<TransactionTypeGroup> TransactionTypeGroups { get; set; }
        public DbSet<TransactionType> TransactionTypes { get; set; }
        
        // Transactions Codes
        public DbSet<TransactionCode> TransactionCodes { get; set; }
        public DbSet<TransactionCodeReservationStatus> TransactionCodeReservationStatuses { get; set; }
        public DbSet<TransactionCodeAccountType> TransactionCodeAccountTypes { get; set; }
        public DbSet<TransactionCodeGroupBookingStatus> TransactionCodeGroupBookingStatuses { get; set; }
        public DbSet<TransactionCodeTax> TransactionCodeTaxes { get; set; }
        public DbSet<RevenueType> RevenueTypes { get; set; }
        public DbSet<Discount> Discounts { get; set; }
        public DbSet<ManualRateChangeReason> ManualRateChangeReasons { get; set; }
        public DbSet<StandardFolioPocket> StandardFolioPockets { get; set; }

        #endregion

        #region Timelines

        public DbSet<SharedBooking> SharedBookings { get; set; }
        public DbSet<SharedTimeline> SharedTimelines { get; set; }

        public DbSet<Reservation> Reservations { get; set; }
        public DbSet<ReservationAgent> ReservationAgents { get; set; }
        public DbSet<ReservationGuest> ReservationGuests { get; set; }
        public DbSet<ReservationStatusChangeLog> ReservationStatusChangeLog { get; set; }
        public DbSet<ReservationTimeline> ReservationTimelines { get; set; }
        public DbSet<ReservationTimelinePackage> ReservationTimelinePackages { get; set; }
        public DbSet<AutoTransferInstruction> AutoTransferInstructions { get; set; }
        public DbSet<ReservationKeyCard> ReservationKeyCards { get; set; }

        public DbSet<GroupBooking> GroupBookings { get; set; }
        public DbSet<GroupBookingStatusChangeLog> GroupBookingStatusChangeLog { get; set; }
        /// <summary>
        /// These three set names and their entity types differ. GroupBookingItems,
        /// GroupBookingItemPackages and GroupBookingItemServiceItemVariants hold QuotaItem,
        /// QuotaItemPackage and QuotaItemServiceItemVariant objects. A search by type name will not
        /// find these properties, and a search by property name will not find the types.
        /// </summary>
        public DbSet<QuotaItem> GroupBookingItems { get; set; }
        public DbSet<QuotaItemPackage> GroupBookingItemPackages { get; set; }
        public DbSet<QuotaItemServiceItemVariant> GroupBookingItemServiceItemVariants { get; set; }
        public DbSet<Quota> Quotas { get; set; }

        #endregion
        #region Property Audit

        public DbSet<PropertyAuditLog> PropertyAuditLog { get; set; }
        public DbSet<PropertyAuditLogItem> PropertyAuditLogItems { get; set; }
        public DbSet<PropertyAuditContent> PropertyAuditContents { get; set; }


        #endregion
        #region Cache docs

        public DbSet<PropertyDailyStats> PropertyDailyStats { get; set; }

        #endregion

        #region Folios, Transactions, Accounts

        public DbSet<Folio> Folios { get; set; }
        public DbSet<MarketingData> MarketingData { get; set; }

        public DbSet<FolioPocket> FolioPockets { get; set; }
        /// <summary>
        /// Transactions holds Transaction objects, which are a separate type from
        /// TaxTransactionDefinition in TaxTransactions and from TransactionType in
        /// TransactionTypes. A similar name does not mean a shared entity.
        /// </summary>
        public DbSet<Transaction> Transactions { get; set; }

        public DbSet<Account> Accounts { get; set; }


        #endregion

        #region Profiles

        public DbSet<GuestProfile> GuestProfiles { get; set; }
        public DbSet<CompanyProfile> CompanyProfiles { get; set; }
        public DbSet<CompanyComission> CompanyComissions { get; set; }
        public DbSet<CompanyContactInfo> CompanyContactInfos { get; set; }

        #endregion

        #region "Occupation Matrix"

        /// <summary>
        /// As with PropertyCalendar, the property carries its entity type's name, and callers use
        /// this singular form.
        /// </summary>
        public DbSet<OccupationMatrix> OccupationMatrix { get; set; }

        #endregion

        #region Cleaning & Maint.

        public DbSet<CleaningAssignment> CleaningAssignments { get; set; }
        public DbSet<RepairType> RepairTypes { get; set; }
        public DbSet<RepairRequest> RepairRequests { get; set; }

        #endregion
        #region Security

        /// <summary>
        /// User, Role, UserRole, UserPermission and RolePermission are not qualified. Each resolves
        /// through the using directives, including the one placed inside the namespace block. If a
        /// second imported namespace held a type of the same name, the reference would become
        /// ambiguous and fail to compile.
        /// </summary>
        public DbSet<User> Users { get; set; }
        /// <summary>
        /// UserProfile is bound by the alias at the top of the file to
        /// Torvitro.HMS.Entities.UserProfile. This keeps it distinct from any type of the same name
        /// in the imported Jalbebex security namespace.
        /// </summary>
        public DbSet<UserProfile> UserProfiles { get; set; }
        /// <summary>
        /// This type has no alias, so UserProfileProperty resolves by ordinary lookup, even though
        /// the UserProfile set above is pinned by the alias.
        /// </summary>
        public DbSet<UserProfileProperty> UserProfileProperties { get; set; }


        public DbSet<Role> Roles { get; set; }
        public DbSet<UserRole> UserRoles { get; set; }
        public DbSet<UserPermission> UserPermissions { get; set; }
        public DbSet<RolePermission> RolePermissions { get; set; }

        #endregion

        #region Tags

        public DbSet<Tag> Tags { get; set; }

        public DbSet<TagGroup> TagGroups { get; set; }
        public DbSet<EntityType> EntityTypes { get; set; }
        public DbSet<TagGroupEntityType> TagGroupEntityTypes { get; set; }

        #endregion

        #region Logging

        public DbSet<EntityChangeLogEntry> EntityChangeLogEntries { get; set; }

        #endregion

        #region Channels

        public DbSet<Channel> Channels { get; set; }
        public DbSet<ChannelQuota> ChannelQuotas { get; set; }
        public DbSet<ChannelRate> ChannelRates { get; set; }
        public DbSet<ChannelRoomType> ChannelRoomTypes { get; set; }
        public DbSet<ChannelQuotaRate> ChannelQuotaRates { get; set; }
        public DbSet<ChannelBookingSource> ChannelBookingSources { get; set; }
        public DbSet<ChannelServiceItemVariant> ChannelServiceItemVariants { get; set; }

        #endregion

        #region KeyValueStorage

        /// <summary>
        /// Property and type share the name KeyValueStorage here too, and the single set holds
        /// every stored entry of that type.
        /// </summary>
        public DbSet<KeyValueStorage> KeyValueStorage { get; set; }

        #endregion

        #region Invoices
        public DbSet<InvoiceType> InvoiceTypes { get; set; }
        public DbSet<InvoiceTypeTransactionCode> InvoiceTypeTransactionCodes { get; set; }
        public DbSet<InvoiceBlank> InvoiceBlanks { get; set; }
        public DbSet<InvoiceBlankStatusChangeLog> InvoiceBlankStatusChangeLogs { get; set; }
        public DbSet<Invoice> Invoices { get; set; }
        #endregion

        #region Store

        /// <summary>
        /// A using-namespace directive brings in types only, never nested namespaces. So importing
        /// Torvitro.HMS.Entities does not let the namespace Store compete with the type Store used
        /// here.
        /// </summary>
        public DbSet<Store> Stores { get; set; }
        public DbSet<StoreDocument> StoreDocuments { get; set; }
        public DbSet<StoreRegistry> StoreRegistry { get; set; }
        public DbSet<ConsumableMaterial> ConsumableMaterials { get; set; }

        #endregion

        #region Contracts

        public DbSet<Contract> Contracts { get; set; }

        #endregion

        #region Tasks Tool

        public DbSet<TaskType> TaskTypes { get; set; }

        /// <summary>
        /// TaskTypesConsumableMaterials pluralizes both parts of its name, unlike
        /// TaskConsumableMaterials below, and callers must use each exact spelling.
        /// </summary>
        public DbSet<TaskTypeConsumableMaterial> TaskTypesConsumableMaterials { get; set; }

        /// <summary>
        /// Task here resolves to Torvitro.HMS.Entities.Tasks.Task through the using directives
        /// above. Importing System.Threading.Tasks into this file would make the name ambiguous and
        /// stop the property from compiling.
        /// </summary>
        public DbSet<Task> Task { get; set; }

        public DbSet<TaskConsumableMaterial> TaskConsumableMaterials { get; set; }

        public DbSet<TaskSubscriber> TaskSubscribers { get; set; }

        public DbSet<TaskReader> TaskReaders { get; set; }

        #endregion

        /// <summary>
        /// ExternalIds sits outside every region and so belongs to none of the groups above. Region
        /// markers only fold code in the editor and have no effect on the model.
        /// </summary>
        public DbSet<ExternalId> ExternalIds { get; set; }
    }
}
