/*
 * Switches a long list of foreign keys from cascading deletes to plain references, and can switch
 * them back. Up first drops every listed constraint, then re-creates it on the same dependent
 * column and principal Id with no cascade option. Down does the same in reverse order but passes
 * cascadeDelete: true to each re-created key. Each drop and its matching add name the same
 * dependent table, column and principal table, so both calls address one constraint. The partial
 * class is completed by the designer half, whose Id orders this migration and whose Target model
 * comes from the embedded resources.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Remove_CascadeDelete_Convention : DbMigration
    {
        /// <summary>
        /// Drops all 108 constraints first and only then re-creates them. EF derives a foreign
        /// key's default constraint name from the dependent table, the principal table and the
        /// column. The re-created key therefore gets the same name as the old one, and adding it
        /// while the old one still exists would collide. Because no cascadeDelete argument is
        /// passed to the adds, each new key falls back to the no-cascade default.
        /// </summary>
        public override void Up()
        {
            // The arguments are dependent table, foreign-key column and principal table. No
            // principal column is given, so the constraint is found by EF's generated name. If a
            // constraint was created with a custom name, or does not exist, this call fails and
            // the migration stops here. The order of the drops among themselves does not matter,
            // since removing one constraint does not depend on another.
            DropForeignKey("dict.AccessArea", "PropertyId", "dict.Property");
            // This is the only key from the security schema's Role table in the list. Once it is
            // re-created without cascade, a security.Role row that still has security.UserRole
            // rows can no longer be deleted directly.
            DropForeignKey("security.UserRole", "RoleId", "security.Role");
            DropForeignKey("dict.GuestClass", "PropertyId", "dict.Property");
            DropForeignKey("dict.Room", "PropertyId", "dict.Property");
            // The next four drops cover the keys under dict.Rate, which itself hangs off
            // dict.Property. Under the old cascading keys, deleting a Property removed its Rates,
            // and with them their room-type, stay-period and variant rows, in one statement.
            DropForeignKey("dict.RateApplicableRoomType", "RateId", "dict.Rate");
            DropForeignKey("dict.Rate", "PropertyId", "dict.Property");
            DropForeignKey("dict.RateStayPeriod", "RateId", "dict.Rate");
            DropForeignKey("dict.RateVariant", "RateId", "dict.Rate");
            // Package has three of its own dependents here (RateApplicablePackage, PackageItem and
            // later QuotaItemPackage, RateVariantMatrixRowPackage, ReservationTimelinePackage).
            // Dropping the key to Package is handled separately from the Package-to-Property key
            // on the next lines.
            DropForeignKey("dict.RateApplicablePackage", "PackageId", "dict.Package");
            DropForeignKey("dict.PackageItem", "PackageId", "dict.Package");
            DropForeignKey("dict.Package", "PropertyId", "dict.Property");
            // TransactionCode's three link tables are dropped before TransactionCode's own key to
            // Property. This sequence is not required for drops, but Down repeats it mirrored, so
            // the two methods stay symmetric.
            DropForeignKey("dict.TransactionCodeAccountType", "TransactionCodeId", "dict.TransactionCode");
            DropForeignKey("dict.TransactionCodeGroupBookingStatus", "TransactionCodeId", "dict.TransactionCode");
            DropForeignKey("dict.TransactionCodeReservationStatus", "TransactionCodeId", "dict.TransactionCode");
            DropForeignKey("dict.TransactionCode", "PropertyId", "dict.Property");
            DropForeignKey("dict.BusinessUnit", "PropertyId", "dict.Property");
            DropForeignKey("dict.CreditCardTerminal", "PropertyId", "dict.Property");
            DropForeignKey("dict.Workstation", "PropertyId", "dict.Property");
            // ExternalDevice and FiscalPrinter each carry two keys, one to ExternalDeviceInterface
            // and one to Property. Both must be dropped and re-created, or one path would keep
            // cascading while the other did not.
            DropForeignKey("dict.ExternalDevice", "ExternalDeviceInterfaceId", "dict.ExternalDeviceInterface");
            DropForeignKey("dict.ExternalDevice", "PropertyId", "dict.Property");
            DropForeignKey("dict.FiscalPrinter", "ExternalDeviceInterfaceId", "dict.ExternalDeviceInterface");
            DropForeignKey("dict.FiscalPrinter", "PropertyId", "dict.Property");
            DropForeignKey("dict.CreditCardType", "PropertyId", "dict.Property");
            DropForeignKey("dict.StandardFolioPocket", "PropertyId", "dict.Property");
            DropForeignKey("dict.RevenueType", "PropertyId", "dict.Property");
            DropForeignKey("dict.TaxDefinition", "PropertyId", "dict.Property");
            // This link points at TaxDefinition, not at Property. Removing it also removes the
            // second step of the old chain Property → TaxDefinition → TaxTransactionDefinition.
            DropForeignKey("dict.TaxTransactionDefinition", "TaxDefinitionId", "dict.TaxDefinition");
            DropForeignKey("dict.Formula", "PropertyId", "dict.Property");
            DropForeignKey("dict.TaxSchema", "PropertyId", "dict.Property");
            // These two keys form a chain in the dbo schema: Folio → FolioPocket → Transaction.
            // After re-creation without cascade, a Folio row can be deleted only once its
            // FolioPocket rows are gone, and a FolioPocket only once no Transaction row references
            // it.
            DropForeignKey("dbo.FolioPocket", "FolioId", "dbo.Folio");
            DropForeignKey("dbo.Transaction", "FolioPocketId", "dbo.FolioPocket");
            DropForeignKey("dbo.CustomFieldValue", "CustomFieldId", "dict.CustomField");
            DropForeignKey("dict.CustomField", "PropertyId", "dict.Property");
            // GroupBooking has one key up to Property and two child tables (Agent and
            // StatusChangeLog) pointing at it. All three are rewritten together.
            DropForeignKey("dbo.GroupBookingAgent", "GroupBookingId", "dbo.GroupBooking");
            DropForeignKey("dbo.GroupBooking", "PropertyId", "dict.Property");
            DropForeignKey("dbo.GroupBookingStatusChangeLog", "GroupBookingId", "dbo.GroupBooking");
            DropForeignKey("dict.Discount", "PropertyId", "dict.Property");
            DropForeignKey("dbo.OccupationMatrix", "PropertyId", "dict.Property");
            // QuotaItemPackage references both QuotaItem and Package, and
            // QuotaItemServiceItemVariant references QuotaItem here and ServiceItemVariant further
            // down. Each of the four keys is rewritten separately.
            DropForeignKey("dbo.QuotaItemPackage", "QuotaItemId", "dbo.QuotaItem");
            DropForeignKey("dbo.QuotaItemServiceItemVariant", "QuotaItemId", "dbo.QuotaItem");
            DropForeignKey("dbo.QuotaItemPackage", "PackageId", "dict.Package");
            DropForeignKey("dict.Currency", "PropertyId", "dict.Property");
            DropForeignKey("dict.CurrencyExchangeRate", "BaseCurrencyId", "dict.Currency");
            // This is dbo.Transaction's second key. The first, to FolioPocket, appears a few lines
            // above. Both must lose cascade for Transaction rows to stop being deleted from either
            // side.
            DropForeignKey("dbo.Transaction", "PropertyId", "dict.Property");
            DropForeignKey("dbo.ExternalDeviceOperation", "FiscalPrinterId", "dict.FiscalPrinter");
            // PropertyAuditLog sits between Property and security.User above it and
            // PropertyAuditLogItem below it. That gives it three keys in total across these lines.
            DropForeignKey("dbo.PropertyAuditLogItem", "PropertyAuditLogId", "dbo.PropertyAuditLog");
            DropForeignKey("dbo.PropertyAuditLog", "PropertyId", "dict.Property");
            DropForeignKey("dbo.PropertyAuditLog", "UserId", "security.User");
            DropForeignKey("dbo.PropertyAuditContent", "PropertyId", "dict.Property");
            // Reservation is rewritten on both of its keys, to Folio and to Property. Its change
            // log is rewritten on the key back to Reservation.
            DropForeignKey("dbo.Reservation", "FolioId", "dbo.Folio");
            DropForeignKey("dbo.Reservation", "PropertyId", "dict.Property");
            DropForeignKey("dbo.ReservationStatusChangeLog", "ReservationId", "dbo.Reservation");
            DropForeignKey("dict.GuaranteeKind", "PropertyId", "dict.Property");
            DropForeignKey("dbo.ReservationKeyCard", "ExternalDeviceId", "dict.ExternalDevice");
            // CleaningAssignment's user key uses the column AssignedUserId rather than UserId. The
            // drop must name it exactly for the generated constraint name to match.
            DropForeignKey("dbo.CleaningAssignment", "AssignedUserId", "security.User");
            DropForeignKey("dbo.CleaningAssignment", "PropertyId", "dict.Property");
            DropForeignKey("dict.CleaningType", "PropertyId", "dict.Property");
            DropForeignKey("dict.Exposure", "PropertyId", "dict.Property");
            DropForeignKey("dict.Location", "PropertyId", "dict.Property");
            DropForeignKey("dbo.RepairRequest", "PropertyId", "dict.Property");
            DropForeignKey("dict.RepairType", "PropertyId", "dict.Property");
            DropForeignKey("dict.RoomTypeAvailableCleaning", "CleaningTypeId", "dict.CleaningType");
            DropForeignKey("dict.RoomTypeCategory", "PropertyId", "dict.Property");
            DropForeignKey("dict.RoomTypeClass", "PropertyId", "dict.Property");
            // The five RateVariant child tables form the third level of the old chain Property →
            // Rate → RateVariant → child. Each is dropped so that RateVariant rows no longer
            // silently take their matrix rows, columns, day types, stay periods and season codes
            // with them.
            DropForeignKey("dict.RateVariantMatrixRow", "RateVariantId", "dict.RateVariant");
            DropForeignKey("dict.RateVariantMatrixColumn", "RateVariantId", "dict.RateVariant");
            DropForeignKey("dict.RateVariantDayType", "RateVariantId", "dict.RateVariant");
            DropForeignKey("dict.RateVariantRateStayPeriod", "RateVariantId", "dict.RateVariant");
            DropForeignKey("dict.RateVariantSeasonCode", "RateVariantId", "dict.RateVariant");
            DropForeignKey("dict.DayType", "PropertyId", "dict.Property");
            DropForeignKey("dbo.PropertyCalendar", "PropertyId", "dict.Property");
            DropForeignKey("dict.SeasonCode", "PropertyId", "dict.Property");
            DropForeignKey("dict.RateVariantMatrixRowPackage", "PackageId", "dict.Package");
            DropForeignKey("dbo.SharedBooking", "PropertyId", "dict.Property");
            DropForeignKey("dbo.ReservationTimelinePackage", "PackageId", "dict.Package");
            // ServiceItemVariant is both a principal here (for ReservationTimelineServiceItem,
            // QuotaItemServiceItemVariant and ch.ChannelServiceItem) and a dependent of Currency.
            // Currency in turn depends on Property, so under cascade one Property delete reached
            // all of these tables.
            DropForeignKey("dbo.ReservationTimelineServiceItem", "ServiceItemVariantId", "dict.ServiceItemVariant");
            DropForeignKey("dict.ServiceItemVariant", "CurrencyId", "dict.Currency");
            DropForeignKey("dict.Department", "PropertyId", "dict.Property");
            DropForeignKey("dict.ServiceGroup", "PropertyId", "dict.Property");
            DropForeignKey("dict.ManualRateChangeReason", "PropertyId", "dict.Property");
            DropForeignKey("dict.Country", "PropertyId", "dict.Property");
            DropForeignKey("dict.CountryType", "PropertyId", "dict.Property");
            DropForeignKey("dict.DocumentType", "PropertyId", "dict.Property");
            DropForeignKey("dict.Language", "PropertyId", "dict.Property");
            DropForeignKey("dict.VisaType", "PropertyId", "dict.Property");
            DropForeignKey("dict.WaitList", "PropertyId", "dict.Property");
            DropForeignKey("dbo.QuotaItemServiceItemVariant", "ServiceItemVariantId", "dict.ServiceItemVariant");
            DropForeignKey("dict.TransactionType", "PropertyId", "dict.Property");
            DropForeignKey("dict.TransactionTypeGroup", "PropertyId", "dict.Property");
            DropForeignKey("dict.BookingSource", "PropertyId", "dict.Property");
            DropForeignKey("dict.GeoCode", "PropertyId", "dict.Property");
            DropForeignKey("dict.MarketSegment", "PropertyId", "dict.Property");
            DropForeignKey("dict.OpenCode", "PropertyId", "dict.Property");
            DropForeignKey("dict.TrackCode", "PropertyId", "dict.Property");
            // This is the first key from the ch schema. ch.ChannelRoomType points at
            // dict.RoomType, and ch.ChannelServiceItem at dict.ServiceItemVariant.
            DropForeignKey("ch.ChannelRoomType", "RoomTypeId", "dict.RoomType");
            DropForeignKey("ch.ChannelServiceItem", "ServiceItemVariantId", "dict.ServiceItemVariant");
            DropForeignKey("dict.EntityType", "PropertyId", "dict.Property");
            DropForeignKey("dict.PrintableForm", "PropertyId", "dict.Property");
            // cache.PropertyDailyStats has two keys, to Property and to RoomType. Both lose
            // cascade, so stats rows must be cleared before either a Property or a RoomType row
            // they reference can be deleted.
            DropForeignKey("cache.PropertyDailyStats", "PropertyId", "dict.Property");
            DropForeignKey("cache.PropertyDailyStats", "RoomTypeId", "dict.RoomType");
            DropForeignKey("dbo.PropertyManagementCalendar", "PropertyId", "dict.Property");
            DropForeignKey("dbo.PropertyManagementOverbookingLimitCalendar", "RoomTypeId", "dict.RoomType");
            // TagGroupEntityType points at EntityType, which itself points at Property. This drop
            // breaks the middle link of that chain.
            DropForeignKey("dict.TagGroupEntityType", "EntityTypeId", "dict.EntityType");
            DropForeignKey("dict.TagGroup", "PropertyId", "dict.Property");
            DropForeignKey("dict.Tag", "PropertyId", "dict.Property");
            // These are the last three drops. UserProfile has keys to both Department and
            // security.User, and UserProfileProperty links to Property.
            DropForeignKey("dbo.UserProfileProperty", "PropertyId", "dict.Property");
            DropForeignKey("dbo.UserProfile", "DepartmentId", "dict.Department");
            DropForeignKey("dbo.UserProfile", "UserId", "security.User");
            // The re-creation phase starts here and follows the same sequence as the drops. The
            // fourth argument names the principal key column, Id, in every call. With
            // cascadeDelete omitted, the database is given no ON DELETE CASCADE clause. Deleting a
            // referenced row then fails while any dependent row still points at it, instead of
            // removing those dependents.
            AddForeignKey("dict.AccessArea", "PropertyId", "dict.Property", "Id");
            // For example, if security.Role row 5 is still referenced by two security.UserRole
            // rows, deleting role 5 is rejected under this key. The two UserRole rows have to be
            // removed first.
            AddForeignKey("security.UserRole", "RoleId", "security.Role", "Id");
            AddForeignKey("dict.GuestClass", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.Room", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.RateApplicableRoomType", "RateId", "dict.Rate", "Id");
            // Worked example for the Rate chain: a Property with one Rate, and that Rate with
            // three RateVariant rows. Deleting the Property fails because of this key, and
            // deleting the Rate fails because of the RateVariant key two lines below. Code must
            // delete the variants' children, then the variants, then the Rate, then the Property,
            // in that order.
            AddForeignKey("dict.Rate", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.RateStayPeriod", "RateId", "dict.Rate", "Id");
            AddForeignKey("dict.RateVariant", "RateId", "dict.Rate", "Id");
            AddForeignKey("dict.RateApplicablePackage", "PackageId", "dict.Package", "Id");
            AddForeignKey("dict.PackageItem", "PackageId", "dict.Package", "Id");
            // Package's own key to Property is re-created after its two dependents' keys, matching
            // the sequence they were dropped in.
            AddForeignKey("dict.Package", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.TransactionCodeAccountType", "TransactionCodeId", "dict.TransactionCode", "Id");
            AddForeignKey("dict.TransactionCodeGroupBookingStatus", "TransactionCodeId", "dict.TransactionCode", "Id");
            AddForeignKey("dict.TransactionCodeReservationStatus", "TransactionCodeId", "dict.TransactionCode", "Id");
            AddForeignKey("dict.TransactionCode", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.BusinessUnit", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.CreditCardTerminal", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.Workstation", "PropertyId", "dict.Property", "Id");
            // Re-creating a key makes the database check that every existing ExternalDevice row's
            // ExternalDeviceInterfaceId has a matching Id. A row with no match would make this add
            // fail.
            AddForeignKey("dict.ExternalDevice", "ExternalDeviceInterfaceId", "dict.ExternalDeviceInterface", "Id");
            AddForeignKey("dict.ExternalDevice", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.FiscalPrinter", "ExternalDeviceInterfaceId", "dict.ExternalDeviceInterface", "Id");
            AddForeignKey("dict.FiscalPrinter", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.CreditCardType", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.StandardFolioPocket", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.RevenueType", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.TaxDefinition", "PropertyId", "dict.Property", "Id");
            // This re-adds the TaxDefinition link without cascade. A TaxDefinition can be deleted
            // only after its TaxTransactionDefinition rows are gone.
            AddForeignKey("dict.TaxTransactionDefinition", "TaxDefinitionId", "dict.TaxDefinition", "Id");
            AddForeignKey("dict.Formula", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.TaxSchema", "PropertyId", "dict.Property", "Id");
            // The Folio chain is back in place without cascade. Deleting a Folio now requires
            // removing, in this order, the Transaction rows that reference its pockets, then its
            // FolioPocket rows, and also any Reservation pointing at it through the key re-created
            // below.
            AddForeignKey("dbo.FolioPocket", "FolioId", "dbo.Folio", "Id");
            AddForeignKey("dbo.Transaction", "FolioPocketId", "dbo.FolioPocket", "Id");
            AddForeignKey("dbo.CustomFieldValue", "CustomFieldId", "dict.CustomField", "Id");
            AddForeignKey("dict.CustomField", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dbo.GroupBookingAgent", "GroupBookingId", "dbo.GroupBooking", "Id");
            AddForeignKey("dbo.GroupBooking", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dbo.GroupBookingStatusChangeLog", "GroupBookingId", "dbo.GroupBooking", "Id");
            AddForeignKey("dict.Discount", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dbo.OccupationMatrix", "PropertyId", "dict.Property", "Id");
            // Both QuotaItem keys are re-created before QuotaItemPackage's Package key. Together
            // these keep a quota item row from disappearing when either side is deleted.
            AddForeignKey("dbo.QuotaItemPackage", "QuotaItemId", "dbo.QuotaItem", "Id");
            AddForeignKey("dbo.QuotaItemServiceItemVariant", "QuotaItemId", "dbo.QuotaItem", "Id");
            AddForeignKey("dbo.QuotaItemPackage", "PackageId", "dict.Package", "Id");
            AddForeignKey("dict.Currency", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.CurrencyExchangeRate", "BaseCurrencyId", "dict.Currency", "Id");
            // Transaction's key to Property is re-created separately from its FolioPocket key. A
            // Transaction row now blocks deletion of both its Property and its FolioPocket.
            AddForeignKey("dbo.Transaction", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dbo.ExternalDeviceOperation", "FiscalPrinterId", "dict.FiscalPrinter", "Id");
            AddForeignKey("dbo.PropertyAuditLogItem", "PropertyAuditLogId", "dbo.PropertyAuditLog", "Id");
            AddForeignKey("dbo.PropertyAuditLog", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dbo.PropertyAuditLog", "UserId", "security.User", "Id");
            AddForeignKey("dbo.PropertyAuditContent", "PropertyId", "dict.Property", "Id");
            // Reservation regains both keys here. Reservation then becomes a principal again for
            // ReservationStatusChangeLog two lines below, and that log's rows block deleting their
            // Reservation.
            AddForeignKey("dbo.Reservation", "FolioId", "dbo.Folio", "Id");
            AddForeignKey("dbo.Reservation", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dbo.ReservationStatusChangeLog", "ReservationId", "dbo.Reservation", "Id");
            AddForeignKey("dict.GuaranteeKind", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dbo.ReservationKeyCard", "ExternalDeviceId", "dict.ExternalDevice", "Id");
            // This user key and the PropertyAuditLog user key above mean a security.User row
            // referenced by a cleaning assignment or an audit log can no longer be deleted along
            // with those rows.
            AddForeignKey("dbo.CleaningAssignment", "AssignedUserId", "security.User", "Id");
            AddForeignKey("dbo.CleaningAssignment", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.CleaningType", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.Exposure", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.Location", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dbo.RepairRequest", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.RepairType", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.RoomTypeAvailableCleaning", "CleaningTypeId", "dict.CleaningType", "Id");
            AddForeignKey("dict.RoomTypeCategory", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.RoomTypeClass", "PropertyId", "dict.Property", "Id");
            // Each of these five RateVariant child keys is re-created without cascade. A
            // RateVariant row with any matrix row, column, day type, stay period or season code
            // attached cannot be deleted until those rows are removed.
            AddForeignKey("dict.RateVariantMatrixRow", "RateVariantId", "dict.RateVariant", "Id");
            AddForeignKey("dict.RateVariantMatrixColumn", "RateVariantId", "dict.RateVariant", "Id");
            AddForeignKey("dict.RateVariantDayType", "RateVariantId", "dict.RateVariant", "Id");
            AddForeignKey("dict.RateVariantRateStayPeriod", "RateVariantId", "dict.RateVariant", "Id");
            AddForeignKey("dict.RateVariantSeasonCode", "RateVariantId", "dict.RateVariant", "Id");
            AddForeignKey("dict.DayType", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dbo.PropertyCalendar", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.SeasonCode", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.RateVariantMatrixRowPackage", "PackageId", "dict.Package", "Id");
            AddForeignKey("dbo.SharedBooking", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dbo.ReservationTimelinePackage", "PackageId", "dict.Package", "Id");
            // For example, with one Currency, two ServiceItemVariants using it and one
            // ReservationTimelineServiceItem row on each variant, deleting the Currency is now
            // rejected by the next key. Deleting either variant is rejected by this one.
            AddForeignKey("dbo.ReservationTimelineServiceItem", "ServiceItemVariantId", "dict.ServiceItemVariant", "Id");
            AddForeignKey("dict.ServiceItemVariant", "CurrencyId", "dict.Currency", "Id");
            AddForeignKey("dict.Department", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.ServiceGroup", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.ManualRateChangeReason", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.Country", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.CountryType", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.DocumentType", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.Language", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.VisaType", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.WaitList", "PropertyId", "dict.Property", "Id");
            // This is QuotaItemServiceItemVariant's second key. Its first key, to QuotaItem, was
            // re-created earlier, so the row blocks deletion on both sides.
            AddForeignKey("dbo.QuotaItemServiceItemVariant", "ServiceItemVariantId", "dict.ServiceItemVariant", "Id");
            AddForeignKey("dict.TransactionType", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.TransactionTypeGroup", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.BookingSource", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.GeoCode", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.MarketSegment", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.OpenCode", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.TrackCode", "PropertyId", "dict.Property", "Id");
            // The two ch keys are restored here. ChannelRoomType rows now block deleting the
            // RoomType they reference, and ChannelServiceItem rows block deleting their
            // ServiceItemVariant.
            AddForeignKey("ch.ChannelRoomType", "RoomTypeId", "dict.RoomType", "Id");
            AddForeignKey("ch.ChannelServiceItem", "ServiceItemVariantId", "dict.ServiceItemVariant", "Id");
            AddForeignKey("dict.EntityType", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.PrintableForm", "PropertyId", "dict.Property", "Id");
            // PropertyDailyStats gets both keys back, to Property here and to RoomType next.
            AddForeignKey("cache.PropertyDailyStats", "PropertyId", "dict.Property", "Id");
            AddForeignKey("cache.PropertyDailyStats", "RoomTypeId", "dict.RoomType", "Id");
            AddForeignKey("dbo.PropertyManagementCalendar", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dbo.PropertyManagementOverbookingLimitCalendar", "RoomTypeId", "dict.RoomType", "Id");
            // EntityType is referenced by TagGroupEntityType and itself references Property.
            // Deleting a Property therefore requires clearing TagGroupEntityType rows, then
            // EntityType rows, before the Property row.
            AddForeignKey("dict.TagGroupEntityType", "EntityTypeId", "dict.EntityType", "Id");
            AddForeignKey("dict.TagGroup", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.Tag", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dbo.UserProfileProperty", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dbo.UserProfile", "DepartmentId", "dict.Department", "Id");
            // This is the last key of Up. After it, every constraint dropped at the top exists
            // again under the same name and column, differing only in its delete rule.
            AddForeignKey("dbo.UserProfile", "UserId", "security.User", "Id");
        }
        
        /// <summary>
        /// Reverses Up by dropping the no-cascade keys and re-creating them with cascadeDelete:
        /// true. Both lists run in the reverse of Up's sequence. As in Up, every drop comes before
        /// any add, because the cascading key gets the same generated name as the no-cascade one it
        /// replaces.
        /// </summary>
        public override void Down()
        {
            // The drops here remove the keys that Up created. They must exist under the generated
            // names, so Down only succeeds against a schema in the state Up left it.
            DropForeignKey("dbo.UserProfile", "UserId", "security.User");
            DropForeignKey("dbo.UserProfile", "DepartmentId", "dict.Department");
            DropForeignKey("dbo.UserProfileProperty", "PropertyId", "dict.Property");
            DropForeignKey("dict.Tag", "PropertyId", "dict.Property");
            DropForeignKey("dict.TagGroup", "PropertyId", "dict.Property");
            DropForeignKey("dict.TagGroupEntityType", "EntityTypeId", "dict.EntityType");
            DropForeignKey("dbo.PropertyManagementOverbookingLimitCalendar", "RoomTypeId", "dict.RoomType");
            DropForeignKey("dbo.PropertyManagementCalendar", "PropertyId", "dict.Property");
            DropForeignKey("cache.PropertyDailyStats", "RoomTypeId", "dict.RoomType");
            DropForeignKey("cache.PropertyDailyStats", "PropertyId", "dict.Property");
            DropForeignKey("dict.PrintableForm", "PropertyId", "dict.Property");
            DropForeignKey("dict.EntityType", "PropertyId", "dict.Property");
            DropForeignKey("ch.ChannelServiceItem", "ServiceItemVariantId", "dict.ServiceItemVariant");
            DropForeignKey("ch.ChannelRoomType", "RoomTypeId", "dict.RoomType");
            DropForeignKey("dict.TrackCode", "PropertyId", "dict.Property");
            DropForeignKey("dict.OpenCode", "PropertyId", "dict.Property");
            DropForeignKey("dict.MarketSegment", "PropertyId", "dict.Property");
            DropForeignKey("dict.GeoCode", "PropertyId", "dict.Property");
            DropForeignKey("dict.BookingSource", "PropertyId", "dict.Property");
            DropForeignKey("dict.TransactionTypeGroup", "PropertyId", "dict.Property");
            DropForeignKey("dict.TransactionType", "PropertyId", "dict.Property");
            DropForeignKey("dbo.QuotaItemServiceItemVariant", "ServiceItemVariantId", "dict.ServiceItemVariant");
            DropForeignKey("dict.WaitList", "PropertyId", "dict.Property");
            DropForeignKey("dict.VisaType", "PropertyId", "dict.Property");
            DropForeignKey("dict.Language", "PropertyId", "dict.Property");
            DropForeignKey("dict.DocumentType", "PropertyId", "dict.Property");
            DropForeignKey("dict.CountryType", "PropertyId", "dict.Property");
            DropForeignKey("dict.Country", "PropertyId", "dict.Property");
            DropForeignKey("dict.ManualRateChangeReason", "PropertyId", "dict.Property");
            DropForeignKey("dict.ServiceGroup", "PropertyId", "dict.Property");
            DropForeignKey("dict.Department", "PropertyId", "dict.Property");
            // Dropping the Currency key on ServiceItemVariant here is independent of the three
            // keys into ServiceItemVariant just above. Constraint drops do not depend on each
            // other, so the reversed sequence is not required for correctness.
            DropForeignKey("dict.ServiceItemVariant", "CurrencyId", "dict.Currency");
            DropForeignKey("dbo.ReservationTimelineServiceItem", "ServiceItemVariantId", "dict.ServiceItemVariant");
            DropForeignKey("dbo.ReservationTimelinePackage", "PackageId", "dict.Package");
            DropForeignKey("dbo.SharedBooking", "PropertyId", "dict.Property");
            DropForeignKey("dict.RateVariantMatrixRowPackage", "PackageId", "dict.Package");
            DropForeignKey("dict.SeasonCode", "PropertyId", "dict.Property");
            DropForeignKey("dbo.PropertyCalendar", "PropertyId", "dict.Property");
            DropForeignKey("dict.DayType", "PropertyId", "dict.Property");
            DropForeignKey("dict.RateVariantSeasonCode", "RateVariantId", "dict.RateVariant");
            DropForeignKey("dict.RateVariantRateStayPeriod", "RateVariantId", "dict.RateVariant");
            DropForeignKey("dict.RateVariantDayType", "RateVariantId", "dict.RateVariant");
            DropForeignKey("dict.RateVariantMatrixColumn", "RateVariantId", "dict.RateVariant");
            DropForeignKey("dict.RateVariantMatrixRow", "RateVariantId", "dict.RateVariant");
            DropForeignKey("dict.RoomTypeClass", "PropertyId", "dict.Property");
            DropForeignKey("dict.RoomTypeCategory", "PropertyId", "dict.Property");
            DropForeignKey("dict.RoomTypeAvailableCleaning", "CleaningTypeId", "dict.CleaningType");
            DropForeignKey("dict.RepairType", "PropertyId", "dict.Property");
            DropForeignKey("dbo.RepairRequest", "PropertyId", "dict.Property");
            DropForeignKey("dict.Location", "PropertyId", "dict.Property");
            DropForeignKey("dict.Exposure", "PropertyId", "dict.Property");
            DropForeignKey("dict.CleaningType", "PropertyId", "dict.Property");
            DropForeignKey("dbo.CleaningAssignment", "PropertyId", "dict.Property");
            DropForeignKey("dbo.CleaningAssignment", "AssignedUserId", "security.User");
            DropForeignKey("dbo.ReservationKeyCard", "ExternalDeviceId", "dict.ExternalDevice");
            DropForeignKey("dict.GuaranteeKind", "PropertyId", "dict.Property");
            DropForeignKey("dbo.ReservationStatusChangeLog", "ReservationId", "dbo.Reservation");
            DropForeignKey("dbo.Reservation", "PropertyId", "dict.Property");
            // Reservation's two keys are dropped in the reverse of Up's sequence: Property first,
            // then Folio.
            DropForeignKey("dbo.Reservation", "FolioId", "dbo.Folio");
            DropForeignKey("dbo.PropertyAuditContent", "PropertyId", "dict.Property");
            DropForeignKey("dbo.PropertyAuditLog", "UserId", "security.User");
            DropForeignKey("dbo.PropertyAuditLog", "PropertyId", "dict.Property");
            DropForeignKey("dbo.PropertyAuditLogItem", "PropertyAuditLogId", "dbo.PropertyAuditLog");
            DropForeignKey("dbo.ExternalDeviceOperation", "FiscalPrinterId", "dict.FiscalPrinter");
            DropForeignKey("dbo.Transaction", "PropertyId", "dict.Property");
            DropForeignKey("dict.CurrencyExchangeRate", "BaseCurrencyId", "dict.Currency");
            DropForeignKey("dict.Currency", "PropertyId", "dict.Property");
            DropForeignKey("dbo.QuotaItemPackage", "PackageId", "dict.Package");
            DropForeignKey("dbo.QuotaItemServiceItemVariant", "QuotaItemId", "dbo.QuotaItem");
            DropForeignKey("dbo.QuotaItemPackage", "QuotaItemId", "dbo.QuotaItem");
            DropForeignKey("dbo.OccupationMatrix", "PropertyId", "dict.Property");
            DropForeignKey("dict.Discount", "PropertyId", "dict.Property");
            DropForeignKey("dbo.GroupBookingStatusChangeLog", "GroupBookingId", "dbo.GroupBooking");
            DropForeignKey("dbo.GroupBooking", "PropertyId", "dict.Property");
            DropForeignKey("dbo.GroupBookingAgent", "GroupBookingId", "dbo.GroupBooking");
            DropForeignKey("dict.CustomField", "PropertyId", "dict.Property");
            DropForeignKey("dbo.CustomFieldValue", "CustomFieldId", "dict.CustomField");
            // The Folio chain keys, Transaction to FolioPocket and FolioPocket to Folio, are
            // dropped last-first, mirroring their positions in Up.
            DropForeignKey("dbo.Transaction", "FolioPocketId", "dbo.FolioPocket");
            DropForeignKey("dbo.FolioPocket", "FolioId", "dbo.Folio");
            DropForeignKey("dict.TaxSchema", "PropertyId", "dict.Property");
            DropForeignKey("dict.Formula", "PropertyId", "dict.Property");
            DropForeignKey("dict.TaxTransactionDefinition", "TaxDefinitionId", "dict.TaxDefinition");
            DropForeignKey("dict.TaxDefinition", "PropertyId", "dict.Property");
            DropForeignKey("dict.RevenueType", "PropertyId", "dict.Property");
            DropForeignKey("dict.StandardFolioPocket", "PropertyId", "dict.Property");
            DropForeignKey("dict.CreditCardType", "PropertyId", "dict.Property");
            DropForeignKey("dict.FiscalPrinter", "PropertyId", "dict.Property");
            DropForeignKey("dict.FiscalPrinter", "ExternalDeviceInterfaceId", "dict.ExternalDeviceInterface");
            DropForeignKey("dict.ExternalDevice", "PropertyId", "dict.Property");
            DropForeignKey("dict.ExternalDevice", "ExternalDeviceInterfaceId", "dict.ExternalDeviceInterface");
            DropForeignKey("dict.Workstation", "PropertyId", "dict.Property");
            DropForeignKey("dict.CreditCardTerminal", "PropertyId", "dict.Property");
            DropForeignKey("dict.BusinessUnit", "PropertyId", "dict.Property");
            DropForeignKey("dict.TransactionCode", "PropertyId", "dict.Property");
            DropForeignKey("dict.TransactionCodeReservationStatus", "TransactionCodeId", "dict.TransactionCode");
            DropForeignKey("dict.TransactionCodeGroupBookingStatus", "TransactionCodeId", "dict.TransactionCode");
            DropForeignKey("dict.TransactionCodeAccountType", "TransactionCodeId", "dict.TransactionCode");
            DropForeignKey("dict.Package", "PropertyId", "dict.Property");
            DropForeignKey("dict.PackageItem", "PackageId", "dict.Package");
            DropForeignKey("dict.RateApplicablePackage", "PackageId", "dict.Package");
            DropForeignKey("dict.RateVariant", "RateId", "dict.Rate");
            DropForeignKey("dict.RateStayPeriod", "RateId", "dict.Rate");
            DropForeignKey("dict.Rate", "PropertyId", "dict.Property");
            DropForeignKey("dict.RateApplicableRoomType", "RateId", "dict.Rate");
            DropForeignKey("dict.Room", "PropertyId", "dict.Property");
            DropForeignKey("dict.GuestClass", "PropertyId", "dict.Property");
            DropForeignKey("security.UserRole", "RoleId", "security.Role");
            // This is the final drop. After it none of the 108 constraints exist, so the cascading
            // versions below can be added without a name clash.
            DropForeignKey("dict.AccessArea", "PropertyId", "dict.Property");
            // From here every key is re-created with ON DELETE CASCADE. Deleting a principal row
            // then deletes its dependents, and their dependents in turn, as a single statement.
            // For example, deleting a security.User row removes its UserProfile rows, its
            // CleaningAssignment rows and its PropertyAuditLog rows. The cascade from
            // PropertyAuditLog, re-created below, then removes those logs' PropertyAuditLogItem
            // rows too.
            AddForeignKey("dbo.UserProfile", "UserId", "security.User", "Id", cascadeDelete: true);
            AddForeignKey("dbo.UserProfile", "DepartmentId", "dict.Department", "Id", cascadeDelete: true);
            AddForeignKey("dbo.UserProfileProperty", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.Tag", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.TagGroup", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.TagGroupEntityType", "EntityTypeId", "dict.EntityType", "Id", cascadeDelete: true);
            // RoomType becomes a cascading principal for three tables again: this calendar,
            // cache.PropertyDailyStats and ch.ChannelRoomType. Deleting one RoomType row clears
            // all three.
            AddForeignKey("dbo.PropertyManagementOverbookingLimitCalendar", "RoomTypeId", "dict.RoomType", "Id", cascadeDelete: true);
            AddForeignKey("dbo.PropertyManagementCalendar", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("cache.PropertyDailyStats", "RoomTypeId", "dict.RoomType", "Id", cascadeDelete: true);
            AddForeignKey("cache.PropertyDailyStats", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.PrintableForm", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.EntityType", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            // Worked example for the ServiceItemVariant chain under cascade. Deleting one
            // dict.Currency row deletes every ServiceItemVariant using it through the key re-added
            // below. Each of those variants then deletes its ch.ChannelServiceItem,
            // QuotaItemServiceItemVariant and ReservationTimelineServiceItem rows. Since Currency
            // also cascades from Property, one Property delete reaches all of these.
            AddForeignKey("ch.ChannelServiceItem", "ServiceItemVariantId", "dict.ServiceItemVariant", "Id", cascadeDelete: true);
            AddForeignKey("ch.ChannelRoomType", "RoomTypeId", "dict.RoomType", "Id", cascadeDelete: true);
            AddForeignKey("dict.TrackCode", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.OpenCode", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.MarketSegment", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.GeoCode", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.BookingSource", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.TransactionTypeGroup", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.TransactionType", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dbo.QuotaItemServiceItemVariant", "ServiceItemVariantId", "dict.ServiceItemVariant", "Id", cascadeDelete: true);
            AddForeignKey("dict.WaitList", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.VisaType", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.Language", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.DocumentType", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.CountryType", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.Country", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.ManualRateChangeReason", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.ServiceGroup", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.Department", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            // This key is the link that lets a Currency delete flow on to service item variants
            // and their three dependent tables.
            AddForeignKey("dict.ServiceItemVariant", "CurrencyId", "dict.Currency", "Id", cascadeDelete: true);
            AddForeignKey("dbo.ReservationTimelineServiceItem", "ServiceItemVariantId", "dict.ServiceItemVariant", "Id", cascadeDelete: true);
            AddForeignKey("dbo.ReservationTimelinePackage", "PackageId", "dict.Package", "Id", cascadeDelete: true);
            AddForeignKey("dbo.SharedBooking", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.RateVariantMatrixRowPackage", "PackageId", "dict.Package", "Id", cascadeDelete: true);
            AddForeignKey("dict.SeasonCode", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dbo.PropertyCalendar", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.DayType", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            // The five RateVariant child keys regain cascade. Combined with RateVariant → Rate and
            // Rate → Property further down, a single Property delete walks three levels to these
            // tables.
            AddForeignKey("dict.RateVariantSeasonCode", "RateVariantId", "dict.RateVariant", "Id", cascadeDelete: true);
            AddForeignKey("dict.RateVariantRateStayPeriod", "RateVariantId", "dict.RateVariant", "Id", cascadeDelete: true);
            AddForeignKey("dict.RateVariantDayType", "RateVariantId", "dict.RateVariant", "Id", cascadeDelete: true);
            AddForeignKey("dict.RateVariantMatrixColumn", "RateVariantId", "dict.RateVariant", "Id", cascadeDelete: true);
            AddForeignKey("dict.RateVariantMatrixRow", "RateVariantId", "dict.RateVariant", "Id", cascadeDelete: true);
            AddForeignKey("dict.RoomTypeClass", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.RoomTypeCategory", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.RoomTypeAvailableCleaning", "CleaningTypeId", "dict.CleaningType", "Id", cascadeDelete: true);
            AddForeignKey("dict.RepairType", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dbo.RepairRequest", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.Location", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.Exposure", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.CleaningType", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dbo.CleaningAssignment", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dbo.CleaningAssignment", "AssignedUserId", "security.User", "Id", cascadeDelete: true);
            AddForeignKey("dbo.ReservationKeyCard", "ExternalDeviceId", "dict.ExternalDevice", "Id", cascadeDelete: true);
            AddForeignKey("dict.GuaranteeKind", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dbo.ReservationStatusChangeLog", "ReservationId", "dbo.Reservation", "Id", cascadeDelete: true);
            // Reservation cascades from both Property and Folio. Its status log cascades from
            // Reservation, so deleting either a Folio or a Property also removes the matching
            // ReservationStatusChangeLog rows.
            AddForeignKey("dbo.Reservation", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dbo.Reservation", "FolioId", "dbo.Folio", "Id", cascadeDelete: true);
            AddForeignKey("dbo.PropertyAuditContent", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dbo.PropertyAuditLog", "UserId", "security.User", "Id", cascadeDelete: true);
            AddForeignKey("dbo.PropertyAuditLog", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            // The audit log item key cascades from PropertyAuditLog. PropertyAuditLog itself
            // cascades from both Property and User, so an item can be removed through either path.
            AddForeignKey("dbo.PropertyAuditLogItem", "PropertyAuditLogId", "dbo.PropertyAuditLog", "Id", cascadeDelete: true);
            AddForeignKey("dbo.ExternalDeviceOperation", "FiscalPrinterId", "dict.FiscalPrinter", "Id", cascadeDelete: true);
            // Transaction cascades from Property here and from FolioPocket further down, which
            // itself cascades from Folio. A Transaction row is deleted when its Property, its
            // FolioPocket or that pocket's Folio is deleted.
            AddForeignKey("dbo.Transaction", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.CurrencyExchangeRate", "BaseCurrencyId", "dict.Currency", "Id", cascadeDelete: true);
            AddForeignKey("dict.Currency", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dbo.QuotaItemPackage", "PackageId", "dict.Package", "Id", cascadeDelete: true);
            AddForeignKey("dbo.QuotaItemServiceItemVariant", "QuotaItemId", "dbo.QuotaItem", "Id", cascadeDelete: true);
            AddForeignKey("dbo.QuotaItemPackage", "QuotaItemId", "dbo.QuotaItem", "Id", cascadeDelete: true);
            AddForeignKey("dbo.OccupationMatrix", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.Discount", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            // GroupBooking's status log and agent rows cascade from GroupBooking, which cascades
            // from Property. Deleting a Property clears all three tables for that property.
            AddForeignKey("dbo.GroupBookingStatusChangeLog", "GroupBookingId", "dbo.GroupBooking", "Id", cascadeDelete: true);
            AddForeignKey("dbo.GroupBooking", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dbo.GroupBookingAgent", "GroupBookingId", "dbo.GroupBooking", "Id", cascadeDelete: true);
            AddForeignKey("dict.CustomField", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dbo.CustomFieldValue", "CustomFieldId", "dict.CustomField", "Id", cascadeDelete: true);
            AddForeignKey("dbo.Transaction", "FolioPocketId", "dbo.FolioPocket", "Id", cascadeDelete: true);
            // This key completes the cascade chain Folio → FolioPocket → Transaction.
            AddForeignKey("dbo.FolioPocket", "FolioId", "dbo.Folio", "Id", cascadeDelete: true);
            AddForeignKey("dict.TaxSchema", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.Formula", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.TaxTransactionDefinition", "TaxDefinitionId", "dict.TaxDefinition", "Id", cascadeDelete: true);
            AddForeignKey("dict.TaxDefinition", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.RevenueType", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.StandardFolioPocket", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.CreditCardType", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.FiscalPrinter", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            // Both of FiscalPrinter's keys cascade. Deleting either its Property or its
            // ExternalDeviceInterface removes the printer. That in turn removes its
            // dbo.ExternalDeviceOperation rows through the key re-added above.
            AddForeignKey("dict.FiscalPrinter", "ExternalDeviceInterfaceId", "dict.ExternalDeviceInterface", "Id", cascadeDelete: true);
            AddForeignKey("dict.ExternalDevice", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.ExternalDevice", "ExternalDeviceInterfaceId", "dict.ExternalDeviceInterface", "Id", cascadeDelete: true);
            AddForeignKey("dict.Workstation", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.CreditCardTerminal", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.BusinessUnit", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.TransactionCode", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            // The three TransactionCode link tables regain cascade right after TransactionCode's
            // own key to Property. Deleting a Property thus clears the codes and their link rows.
            AddForeignKey("dict.TransactionCodeReservationStatus", "TransactionCodeId", "dict.TransactionCode", "Id", cascadeDelete: true);
            AddForeignKey("dict.TransactionCodeGroupBookingStatus", "TransactionCodeId", "dict.TransactionCode", "Id", cascadeDelete: true);
            AddForeignKey("dict.TransactionCodeAccountType", "TransactionCodeId", "dict.TransactionCode", "Id", cascadeDelete: true);
            AddForeignKey("dict.Package", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.PackageItem", "PackageId", "dict.Package", "Id", cascadeDelete: true);
            AddForeignKey("dict.RateApplicablePackage", "PackageId", "dict.Package", "Id", cascadeDelete: true);
            // Worked example of the restored Rate chain. A Property with one Rate, the Rate with
            // three RateVariant rows, and each variant with two RateVariantMatrixRow rows.
            // Deleting the Property deletes the Rate, the three variants and the six matrix rows,
            // along with any stay period and applicable room type rows of that Rate.
            AddForeignKey("dict.RateVariant", "RateId", "dict.Rate", "Id", cascadeDelete: true);
            AddForeignKey("dict.RateStayPeriod", "RateId", "dict.Rate", "Id", cascadeDelete: true);
            AddForeignKey("dict.Rate", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.RateApplicableRoomType", "RateId", "dict.Rate", "Id", cascadeDelete: true);
            AddForeignKey("dict.Room", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("dict.GuestClass", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
            AddForeignKey("security.UserRole", "RoleId", "security.Role", "Id", cascadeDelete: true);
            // This is the last key of Down. After it, every constraint exists again with cascading
            // deletes, matching the state before Up ran.
            AddForeignKey("dict.AccessArea", "PropertyId", "dict.Property", "Id", cascadeDelete: true);
        }
    }
}
