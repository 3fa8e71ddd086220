/*
 * Builds the Entity Framework 6 code-first model that maps the HMS entities onto the database
 * tables. Both cascade-delete conventions are removed first, so a relationship cascades only when
 * a line below asks for it with WillCascadeOnDelete(true) or WillCascadeOnDelete(). A convention
 * then names each entity table after its class and picks its schema from the class's namespace.
 * Explicit table mappings, ignored types and properties, one-to-many and self-referencing
 * relationships, decimal precisions and indexes follow on the same builder. The base class's
 * OnModelCreating runs last.
 */
#region Usings

using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Availability;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Channels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Entities.Tasks;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.EF.Security;
using Quirco.Common.Entities.Security;

#endregion

namespace Torvitro.HMS.DAL.EF
{
    public partial class TorvitroContext : RepositoryContext, ITorvitroUnitOfWork, ISecurityDbContext
    {
        /// <summary>
        /// EF calls this while it builds the model for this context type, normally once per
        /// application domain, and caches the result. A change here therefore takes effect in a
        /// running process only after a restart, and the model it builds must agree with the schema
        /// the migrations create.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Without these removals, EF6 would turn on cascade delete for every required
            // one-to-many relationship and every many-to-many join table. With them gone, a
            // required relationship that names no WillCascadeOnDelete, such as those of TaskType
            // and Task at the end, does not cascade, and deleting a principal that still has
            // dependent rows fails with a foreign key error.
            modelBuilder.Conventions.Remove<ManyToManyCascadeDeleteConvention>();
            modelBuilder.Conventions.Remove<OneToManyCascadeDeleteConvention>();

            // The migrations name each table after its class, in a schema of the class's namespace
            // (dbo for the rest), and give each class of a hierarchy a table of its own: GuestProfile
            // holds its columns, GuestInfoBase and Account those of its bases.
            var schemas = new Dictionary<string, string>
            {
                ["Torvitro.HMS.Entities.Dictionaries"] = "dict", ["Torvitro.HMS.Entities.Channels"] = "ch",
                ["Torvitro.HMS.Entities.Tasks"] = "task", ["Torvitro.HMS.Entities.Store"] = "store", ["Torvitro.HMS.Entities.Cache"] = "cache",
            };
            // Types<TorvitroEntity>() reaches every entity class that derives from TorvitroEntity.
            // A class Channel in Torvitro.HMS.Entities.Channels finds "ch" and maps to ch.Channel.
            // A class in Torvitro.HMS.Entities finds no key, so TryGetValue returns false and the
            // class lands in dbo. The explicit Entity<T>().ToTable calls below take precedence
            // over this convention for their types.
            modelBuilder.Types<TorvitroEntity>().Configure(c => c.ToTable(c.ClrType.Name, schemas.TryGetValue(c.ClrType.Namespace, out var schema) ? schema : "dbo"));
            // The tables the migrations place or name otherwise.
            modelBuilder.Entity<CustomFieldValue>().ToTable("CustomFieldValue", "dbo");
            modelBuilder.Entity<CleaningTypeConsumableMaterial>().ToTable("CleaningTypeConsumableMaterial", "dbo");
            // Class and table names differ here: ChannelServiceItemVariant rows live in
            // ch.ChannelServiceItem.
            modelBuilder.Entity<ChannelServiceItemVariant>().ToTable("ChannelServiceItem", "ch");
            // No schema is passed, so the table goes in the model's default schema, and its name
            // is plural, unlike the class names the convention uses.
            modelBuilder.Entity<ExternalId>().ToTable("ExternalIds");

            // The migrations create no table for daily rates and no DailyRateId column. DateRange
            // is declared a complex type so that its subclasses, which have no columns of their
            // own, are not taken for entities.
            modelBuilder.Ignore<DailyRate>();
            // DailyRateId is a scalar property, so ignoring the DailyRate type alone would still
            // map it to a column. Each of these three classes needs its own Ignore.
            modelBuilder.Entity<Rate>().Ignore(r => r.DailyRateId);
            modelBuilder.Entity<Quota>().Ignore(q => q.DailyRateId);
            modelBuilder.Entity<QuotaItem>().Ignore(q => q.DailyRateId);
            // As a complex type, DateRange's properties become columns of each owning entity's
            // table. By default each column is named after the owning property and the inner
            // property, joined by an underscore.
            modelBuilder.ComplexType<DateRange>();

            // WithRequired makes the foreign key non-nullable. With cascade off, a UserProfile
            // that still has Properties cannot be deleted until they are removed, and the same
            // holds for every WithRequired(...).WillCascadeOnDelete(false) pair below.
            modelBuilder.Entity<UserProfile>().HasMany(r => r.Properties).WithRequired(p => p.UserProfile).WillCascadeOnDelete(false);

            // Deleting a User means deleting its Roles and UserPermissions rows first. Deleting a
            // Role likewise needs its Permissions gone first.
            modelBuilder.Entity<User>().HasMany(u => u.Roles).WithRequired(r => r.User).WillCascadeOnDelete(false);
            modelBuilder.Entity<User>().HasMany(u => u.UserPermissions).WithRequired(p => p.User).WillCascadeOnDelete(false);
            modelBuilder.Entity<Role>().HasMany(r => r.Permissions).WithRequired(p => p.Role).WillCascadeOnDelete(false);

            modelBuilder.Entity<RoomTypeCategory>().HasMany(o => o.RoomTypes).WithRequired(o => o.RoomTypeCategory).WillCascadeOnDelete(false);
            modelBuilder.Entity<RoomType>().HasMany(o => o.Rooms).WithRequired(o => o.RoomType).WillCascadeOnDelete(false);
            modelBuilder.Entity<RoomTypeClass>().HasMany(o => o.UsedInRoomTypes).WithRequired(o => o.RoomTypeClass).WillCascadeOnDelete(false);
            modelBuilder.Entity<CountryType>().HasMany(o => o.Countries).WithRequired(o => o.CountryType).WillCascadeOnDelete(false);

            modelBuilder.Entity<TransactionType>().HasMany(a => a.TransactionCodes).WithRequired(a => a.TransactionType).WillCascadeOnDelete(false);
            modelBuilder.Entity<TransactionCode>().HasMany(a => a.TransactionCodeTaxes).WithRequired(a => a.TransactionCode).WillCascadeOnDelete(false);
            modelBuilder.Entity<TransactionCode>().HasMany(a => a.UsedInTaxTransactions).WithRequired(a => a.TransactionCode).WillCascadeOnDelete(false);
            modelBuilder.Entity<TransactionCode>().HasMany(a => a.UsedInRates).WithRequired(a => a.StayTransactionCode).WillCascadeOnDelete(false);
            // An auto transfer instruction may point at a TransactionCode, at a TransactionType
            // (set just below), at both or at neither. When a principal on an optional
            // relationship without cascade is deleted, EF sets the key to null on dependents it
            // has loaded. Rows it has not loaded still block the delete in the database.
            modelBuilder.Entity<TransactionCode>().HasMany(a => a.UsedInAutoTransferInstructions).WithOptional(a => a.TransactionCode).WillCascadeOnDelete(false);
            modelBuilder.Entity<TransactionCode>().HasMany(a => a.UsedInTransactions).WithRequired(a => a.TransactionCode).WillCascadeOnDelete(false);
            modelBuilder.Entity<TransactionType>().HasMany(a => a.UsedInAutoTransferInstructions).WithOptional(a => a.TransactionType).WillCascadeOnDelete(false);

            modelBuilder.Entity<TaxSchema>().HasMany(a => a.UsedInTransactionCodeTaxes).WithRequired(a => a.TaxSchema).WillCascadeOnDelete(false);
            modelBuilder.Entity<TaxSchema>().HasMany(a => a.UsedInFolios).WithRequired(a => a.TaxSchema).WillCascadeOnDelete(false);

            modelBuilder.Entity<MarketSegment>().HasMany(a => a.UsedInRates).WithRequired(a => a.MarketSegment).WillCascadeOnDelete(false);

            // SeasonPeriods may exist without a SeasonCode, while each rate variant season code
            // link requires one. DayType below follows the same split.
            modelBuilder.Entity<SeasonCode>().HasMany(a => a.SeasonPeriods).WithOptional(a => a.SeasonCode).WillCascadeOnDelete(false);
            modelBuilder.Entity<SeasonCode>().HasMany(a => a.UsedInRateVariantSeasonCodes).WithRequired(a => a.SeasonCode).WillCascadeOnDelete(false);

            modelBuilder.Entity<DayType>().HasMany(a => a.UsedInRateVariantDayTypes).WithRequired(a => a.DayType).WillCascadeOnDelete(false);
            modelBuilder.Entity<DayType>().HasMany(a => a.DayTypePeriods).WithOptional(a => a.DayType).WillCascadeOnDelete(false);

            modelBuilder.Entity<CustomField>().HasMany(a => a.CustomValues).WithRequired(a => a.CustomField).WillCascadeOnDelete(false);
            modelBuilder.Entity<CustomFieldValue>().HasRequired(a => a.CustomField);

            modelBuilder.Entity<Rate>().HasMany(a => a.UsedInReservationDailyData).WithRequired(a => a.Rate).WillCascadeOnDelete(false);
            modelBuilder.Entity<Rate>().HasMany(a => a.ApplicablePackages).WithRequired(a => a.Rate).WillCascadeOnDelete(false);
            // Rate refers to itself twice: a rate can name another rate as its extra-hours arrival
            // rate and another as its departure rate. Each link uses its own nullable key and has
            // its own back collection.
            modelBuilder.Entity<Rate>().HasMany(a => a.UsedInExtraHoursArrivalRate).WithOptional(a => a.ExtraHoursArrivalRate).WillCascadeOnDelete(false);
            modelBuilder.Entity<Rate>().HasMany(a => a.UsedInExtraHoursDepartureRate).WithOptional(a => a.ExtraHoursDepartureRate).WillCascadeOnDelete(false);
            modelBuilder.Entity<Rate>().HasMany(a => a.UsedInQuotaItems).WithOptional(a => a.Rate).WillCascadeOnDelete(false);

            modelBuilder.Entity<RateVariantMatrixRow>().HasMany(a => a.Packages).WithRequired(a => a.RateVariantMatrixRow).WillCascadeOnDelete(false);

            modelBuilder.Entity<RateStayPeriod>().HasMany(a => a.UsedInRateVariantRateStayPeriods).WithRequired(a => a.RateStayPeriod).WillCascadeOnDelete(false);

            modelBuilder.Entity<RoomType>().HasMany(a => a.UsedInRateVariantMatrixRows).WithRequired(a => a.RoomType).WillCascadeOnDelete(false);
            modelBuilder.Entity<RoomType>().HasMany(r => r.CyclicCleanings).WithRequired(a => a.RoomType).WillCascadeOnDelete(false);
            modelBuilder.Entity<RoomType>().HasMany(a => a.AvailableCleanings).WithRequired(a => a.RoomType).WillCascadeOnDelete(false);
            modelBuilder.Entity<RoomType>().HasMany(r => r.UsedInRateApplicableRoomTypes).WithRequired(a => a.RoomType).WillCascadeOnDelete(false);
            // Written from the dependent side: each RoomType belongs to exactly one Property,
            // which lists it in RoomTypes. This is the same kind of required one-to-many as the
            // HasMany(...).WithRequired(...) lines.
            modelBuilder.Entity<RoomType>().HasRequired(a => a.Property).WithMany(p => p.RoomTypes).WillCascadeOnDelete(false);

            modelBuilder.Entity<RoomType>().HasMany(a => a.KeyCards).WithOptional(a => a.RoomType).WillCascadeOnDelete(false);

            // A room's timelines, occupation items and key cards may exist without a room. Its
            // cleaning assignments and repair requests must each have one.
            modelBuilder.Entity<Room>().HasMany(a => a.ReservationTimelines).WithOptional(a => a.Room).WillCascadeOnDelete(false);
            modelBuilder.Entity<Room>().HasMany(a => a.CleaningAssignments).WithRequired(a => a.Room).WillCascadeOnDelete(false);
            modelBuilder.Entity<Room>().HasMany(a => a.RepairRequests).WithRequired(a => a.Room).WillCascadeOnDelete(false);
            // SharedBooking is optional for a Room, and the booking's OccupiedRooms lists the
            // rooms that point at it.
            modelBuilder.Entity<Room>().HasOptional(r => r.SharedBooking).WithMany(r => r.OccupiedRooms).WillCascadeOnDelete(false);
            modelBuilder.Entity<Room>().HasMany(a => a.OccupationItems).WithOptional(a => a.Room).WillCascadeOnDelete(false);
            modelBuilder.Entity<Room>().HasMany(a => a.KeyCards).WithOptional(a => a.Room).WillCascadeOnDelete(false);

            modelBuilder.Entity<Currency>().HasMany(a => a.UsedInPackages).WithRequired(a => a.Currency).WillCascadeOnDelete(false);
            modelBuilder.Entity<Currency>().HasMany(a => a.UsedInRates).WithRequired(a => a.Currency).WillCascadeOnDelete(false);
            modelBuilder.Entity<Currency>().HasMany(a => a.UsedInProperties).WithOptional(a => a.LocalCurrency).WillCascadeOnDelete(false);
            modelBuilder.Entity<Currency>().HasMany(a => a.ExchangeRates).WithRequired(a => a.Currency).WillCascadeOnDelete(false);
            modelBuilder.Entity<Currency>().HasMany(a => a.UsedInTransactionsAsLocalCurrency).WithRequired(a => a.LocalCurrency).WillCascadeOnDelete(false);
            modelBuilder.Entity<Currency>().HasMany(a => a.UsedInTransactionsAsMainCurrency).WithRequired(a => a.TransactionCurrency).WillCascadeOnDelete(false);

            // EF6 maps decimals to decimal(18,2) unless told otherwise. Here DiscountAmount keeps
            // three decimal places, so 12.345 is held whole rather than cut to two places.
            modelBuilder.Entity<Discount>().Property(x => x.DiscountAmount).HasPrecision(18, 3);
            // Exchange rates keep six decimal places, so a value such as 0.012345 fits.
            modelBuilder.Entity<CurrencyExchangeRate>().Property(x => x.ExchangeRate).HasPrecision(18, 6);

            modelBuilder.Entity<BusinessUnit>().HasMany(a => a.CreditCardTerminals).WithRequired(a => a.BusinessUnit).WillCascadeOnDelete(false);
            modelBuilder.Entity<BusinessUnit>().HasMany(a => a.FiscalPrinters).WithRequired(a => a.BusinessUnit).WillCascadeOnDelete(false);
            modelBuilder.Entity<Workstation>().HasMany(a => a.CreditCardTerminals).WithOptional(a => a.Workstation).WillCascadeOnDelete(false);
            modelBuilder.Entity<Workstation>().HasMany(a => a.FiscalPrinters).WithOptional(a => a.Workstation).WillCascadeOnDelete(false);

            modelBuilder.Entity<Quota>().HasOptional(a => a.GroupBooking).WithMany(a => a.Quotas).WillCascadeOnDelete(false);
            modelBuilder.Entity<Quota>().HasOptional(a => a.CompanyProfile).WithMany(a => a.Quotas).WillCascadeOnDelete(false);
            modelBuilder.Entity<Quota>().HasMany(a => a.QuotaItems).WithRequired(a => a.Quota).WillCascadeOnDelete(false);

            modelBuilder.Entity<Account>().HasMany(a => a.CustomFieldValues).WithOptional(a => a.Account).WillCascadeOnDelete(false);
            modelBuilder.Entity<GroupBooking>().HasMany(a => a.CustomFieldValues).WithOptional(cf => cf.GroupBooking).WillCascadeOnDelete(false);

            modelBuilder.Entity<RepairType>().HasMany(a => a.UsedInRepairRequests).WithRequired(a => a.RepairType).WillCascadeOnDelete(false);

            // Location, Report and Room each form a tree through an optional parent key. No
            // cascade applies, so a parent whose children are still in the database cannot be
            // deleted until they are moved or deleted.
            modelBuilder.Entity<Location>().HasOptional(l => l.ParentLocation).WithMany(l => l.ChildLocations);
                
            modelBuilder.Entity<Report>().HasOptional(l => l.ParentReport).WithMany(l => l.ChildReports);
            
            modelBuilder.Entity<Room>().HasOptional(a => a.ParentRoom).WithMany(a => a.ChildRooms);
            modelBuilder.Entity<Exposure>().HasMany(a => a.Rooms).WithOptional(a => a.Exposure).WillCascadeOnDelete(false);
            modelBuilder.Entity<Location>().HasMany(a => a.Rooms).WithRequired(a => a.Location).WillCascadeOnDelete(false);

            modelBuilder.Entity<RoomType>().HasMany(a => a.ChildRoomTypes).WithOptional(a => a.ParentRoomType).WillCascadeOnDelete(false);
            modelBuilder.Entity<RoomType>().HasMany(a => a.UsedInGroupBookingItems).WithRequired(a => a.RoomType).WillCascadeOnDelete(false);
            modelBuilder.Entity<SharedBooking>().HasMany(r => r.SharedTimelines).WithRequired(t => t.SharedBooking).WillCascadeOnDelete(false);
            modelBuilder.Entity<SharedBooking>().HasMany(r => r.OccupationItems).WithOptional(oi => oi.SharedBooking).WillCascadeOnDelete(false);
            // This is a cascade: deleting a SharedBooking makes the database delete its
            // HistoryRooms rows, and EF also marks the loaded ones deleted. Its SharedTimelines,
            // by contrast, block the delete.
            modelBuilder.Entity<SharedBooking>().HasMany(t => t.HistoryRooms).WithRequired(t => t.SharedBooking).WillCascadeOnDelete(true);

            modelBuilder.Entity<SharedTimeline>().HasMany(rt => rt.Timelines).WithRequired(t => t.SharedTimeline).WillCascadeOnDelete(false);
            // Optional yet cascading: deleting a SharedTimeline deletes its OccupationItems
            // instead of clearing their key. The SharedBooking relation of the same items, set
            // above, does not cascade.
            modelBuilder.Entity<SharedTimeline>().HasMany(rt => rt.OccupationItems).WithOptional(oi => oi.SharedTimeline).WillCascadeOnDelete(true);

            modelBuilder.Entity<Reservation>().HasMany(r => r.Timelines).WithRequired(oi => oi.Reservation).WillCascadeOnDelete(false);
            modelBuilder.Entity<Reservation>().HasMany(r => r.ReservationGuests).WithRequired(rg => rg.Reservation).WillCascadeOnDelete(false);
            // MainGuest is a nullable key of its own, separate from the ReservationGuests
            // collection. The guest side lists such reservations in ReservationsWhereGuestIsMain.
            modelBuilder.Entity<Reservation>().HasOptional(r => r.MainGuest).WithMany(rg => rg.ReservationsWhereGuestIsMain).WillCascadeOnDelete(false);
            modelBuilder.Entity<Reservation>().HasOptional(r => r.CompanyProfile).WithMany(cp => cp.Reservations).WillCascadeOnDelete(false);
            modelBuilder.Entity<Reservation>().HasMany(r => r.CustomFieldValues).WithOptional(cf => cf.Reservation).WillCascadeOnDelete(false);
            modelBuilder.Entity<Reservation>().HasMany(r => r.KeyCards).WithRequired(a => a.Reservation).WillCascadeOnDelete(false);
            // These are six single-column, non-unique indexes, and EF names each IX_ followed by
            // its column name. A filter on two of these columns has no combined index to use.
            modelBuilder.Entity<Reservation>().HasIndex(t => t.ActualArrivalDate);
            modelBuilder.Entity<Reservation>().HasIndex(t => t.ArrivalDate);
            modelBuilder.Entity<Reservation>().HasIndex(t => t.ActualDepartureDate);
            modelBuilder.Entity<Reservation>().HasIndex(t => t.DepartureDate);
            modelBuilder.Entity<Reservation>().HasIndex(t => t.Status);
            modelBuilder.Entity<Reservation>().HasIndex(t => t.CrsAccount);

            // A transfer instruction must belong to a Folio and may name another Folio as its
            // destination, so Folio has two relations to the same instructions.
            modelBuilder.Entity<Folio>().HasMany(a => a.TransferInstructions).WithRequired(a => a.Folio).WillCascadeOnDelete(false);
            modelBuilder.Entity<Folio>().HasMany(a => a.IncomingTransferInstructions).WithOptional(a => a.DestinationFolio).WillCascadeOnDelete(false);
            modelBuilder.Entity<Folio>().HasMany(a => a.Services).WithRequired(s => s.Folio).WillCascadeOnDelete(false);
            modelBuilder.Entity<Folio>().HasMany(a => a.Contracts).WithRequired(s => s.Folio).WillCascadeOnDelete(false);

            modelBuilder.Entity<ReservationTimeline>().HasMany(rt => rt.Packages).WithRequired(p => p.Timeline).WillCascadeOnDelete(false);
            modelBuilder.Entity<ReservationTimeline>().HasMany(rt => rt.ServiceItems).WithOptional(s => s.Timeline).WillCascadeOnDelete(false);
            modelBuilder.Entity<ReservationTimeline>().HasMany(rt => rt.StayTransactions).WithOptional(t => t.Timeline).WillCascadeOnDelete(false);
            modelBuilder.Entity<ReservationTimeline>().HasOptional(rt => rt.RateVariant).WithMany(r => r.ReservationTimelines).WillCascadeOnDelete(false);

            // This is one composite, non-unique index whose column order, TotalQuantity,
            // StartDateTime, EndDateTime, comes from the anonymous type's member order. It serves
            // filters that include the leading column, TotalQuantity.
            modelBuilder.Entity<Service>().HasIndex(p => new { p.TotalQuantity, p.StartDateTime, p.EndDateTime });

            modelBuilder.Entity<PropertyAuditContent>().HasMany(a => a.LogItems).WithRequired(a => a.PropertyAuditContent).WillCascadeOnDelete(false);

            // Transaction refers to itself twice through nullable keys: OriginTransaction for
            // dependant transactions and GroupTransaction for those grouped under it. Neither
            // cascades, so a transaction that linked rows in the database still reference cannot
            // be deleted until those keys are cleared.
            modelBuilder.Entity<Transaction>().HasMany(t => t.DependantTransactions).WithOptional(t => t.OriginTransaction).WillCascadeOnDelete(false);
            modelBuilder.Entity<Transaction>().HasMany(t => t.TransactionsInGroup).WithOptional(t => t.GroupTransaction).WillCascadeOnDelete(false);
            // ReleaseFacts and FiscalOperations are the reverse: deleting a Transaction deletes
            // them too, although their key to it is optional.
            modelBuilder.Entity<Transaction>().HasMany(t => t.ReleaseFacts).WithOptional(f => f.Transaction).WillCascadeOnDelete(true);
            modelBuilder.Entity<Transaction>().HasMany(t => t.FiscalOperations).WithOptional(f => f.Transaction).WillCascadeOnDelete(true);
            // Included tax amounts here and on invoice transactions, and invoice amounts, all keep
            // four decimal places.
            modelBuilder.Entity<Transaction>().Property(t => t.IncludedTaxAmount).HasPrecision(18, 4);
            modelBuilder.Entity<Transaction>().HasIndex(t => t.ScheduledDate);

            modelBuilder.Entity<ServiceGroup>().HasMany(a => a.ServiceItems).WithRequired(a => a.ServiceGroup).WillCascadeOnDelete(false);
            modelBuilder.Entity<ServiceItem>().HasMany(a => a.ServiceVariants).WithRequired(a => a.ServiceItem).WillCascadeOnDelete(false);
            modelBuilder.Entity<ServiceItem>().HasRequired(a => a.Property).WithMany(p => p.ServiceItems).WillCascadeOnDelete(false);

            modelBuilder.Entity<Quota>().HasRequired(q => q.Property).WithMany(p => p.Quotas).WillCascadeOnDelete(false);
            modelBuilder.Entity<Quota>().HasMany(c => c.OccupationItems).WithOptional(i => i.Quota).WillCascadeOnDelete(false);
            modelBuilder.Entity<Quota>().HasMany(c => c.SharedBookings).WithOptional(i => i.Quota).WillCascadeOnDelete(false);

            // WillCascadeOnDelete() with no argument means true, so deleting a QuotaItem deletes
            // its OccupationMatrix rows. A Quota does not cascade to its QuotaItems, so those must
            // be deleted first, each taking its matrix rows with it.
            modelBuilder.Entity<OccupationMatrix>().HasOptional(om => om.QuotaItem).WithMany(rbc => rbc.OccupationItems).WillCascadeOnDelete();

            modelBuilder.Entity<CleaningType>().HasMany(a => a.UsedInCleaningAssignments).WithRequired(a => a.CleaningType).WillCascadeOnDelete(false);
            // Icon is stored in a column of the SQL Server image type instead of the type EF would
            // pick for the property.
            modelBuilder.Entity<Tag>().Property(a => a.Icon).HasColumnType("image");
            modelBuilder.Entity<TagGroup>().HasMany(a => a.Tags).WithRequired(a => a.TagGroup).WillCascadeOnDelete(false);
            modelBuilder.Entity<TagGroup>().HasMany(a => a.TagGroupEntityTypes).WithRequired(a => a.TagGroup).WillCascadeOnDelete(false);

            #region channel manager

            // A channel's quotas, rates, room types and service item variants all require it
            // without cascade, so a channel can be deleted only after all four are gone.
            modelBuilder.Entity<Channel>().HasMany(c => c.Quotas).WithRequired(c => c.Channel).WillCascadeOnDelete(false);
            modelBuilder.Entity<Channel>().HasMany(c => c.Rates).WithRequired(c => c.Channel).WillCascadeOnDelete(false);
            modelBuilder.Entity<Channel>().HasMany(c => c.RoomTypes).WithRequired(c => c.Channel).WillCascadeOnDelete(false);
            modelBuilder.Entity<Channel>().HasMany(c => c.ServiceItemVariants).WithRequired(c => c.Channel).WillCascadeOnDelete(false);
            modelBuilder.Entity<ChannelQuota>().HasMany(q => q.BookingSources).WithRequired(bs => bs.Quota).WillCascadeOnDelete(false);
            modelBuilder.Entity<ChannelQuota>().HasMany(q => q.Rates).WithRequired(bs => bs.Quota).WillCascadeOnDelete(false);
            modelBuilder.Entity<ChannelQuota>().HasRequired(q => q.Property).WithMany(bs => bs.ChannelQuotas).WillCascadeOnDelete(false);
            // Two different Rate navigations meet here. The items in ChannelRate.Rates point back
            // to their ChannelRate through their Rate property. ChannelRate.Rate is the required
            // rate it maps, which lists it in UsedInChannelRates.
            modelBuilder.Entity<ChannelRate>().HasMany(q => q.Rates).WithRequired(bs => bs.Rate).WillCascadeOnDelete(false);
            modelBuilder.Entity<ChannelRate>().HasRequired(r => r.Rate).WithMany(r => r.UsedInChannelRates).WillCascadeOnDelete(false);
            // Every ChannelBookingSource needs a CompanyComission, which lists it in
            // BookingSources.
            modelBuilder.Entity<ChannelBookingSource>().HasRequired(b => b.CompanyComission).WithMany(c => c.BookingSources).WillCascadeOnDelete(false);

            #endregion
            // A Property may name a RestaurantFolioPocket, and the pocket lists such properties in
            // UsedInProperties.
            modelBuilder.Entity<Property>().HasOptional(p => p.RestaurantFolioPocket).WithMany(fp => fp.UsedInProperties).WillCascadeOnDelete(false);

            modelBuilder.Entity<Invoice>().Property(x => x.Amount).HasPrecision(18, 4);
            modelBuilder.Entity<InvoiceTransaction>().Property(x => x.IncludedTaxAmount).HasPrecision(18, 4);

            // This composite, non-unique index runs in the order ObjectId, EntityTypeId,
            // CustomFieldId, which suits looking up the values of one object. Duplicate triples
            // are not prevented.
            modelBuilder.Entity<CustomFieldValue>().HasIndex(t => new { t.ObjectId, t.EntityTypeId, t.CustomFieldId });

            // No cascade call appears here, yet with the conventions removed these required
            // relations do not cascade. A TaskType or Task that still has consumable materials
            // cannot be deleted first.
            modelBuilder.Entity<TaskType>().HasMany(tt => tt.ConsumableMaterials).WithRequired(cm => cm.TaskType);
            // Written as HMS.Entities.Tasks.Task because, inside Torvitro.HMS.DAL.EF, HMS resolves
            // to Torvitro.HMS.
            modelBuilder.Entity<HMS.Entities.Tasks.Task>().HasMany(t => t.ConsumableMaterials).WithRequired(cm => cm.Task);

            // The base class gets the builder last, after every mapping above has been declared on
            // it.
            base.OnModelCreating(modelBuilder);
        }
    }
}
