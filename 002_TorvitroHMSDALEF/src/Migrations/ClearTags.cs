/*
 * Removes the SerializedTags column from sixty tables in the dbo, dict and cache schemas, and puts
 * it back on rollback. Up and Down do not touch the database directly. They record schema
 * operations through DbMigration, and the Entity Framework migrator runs them in the order they
 * were recorded when the database moves forward past this step or back before it. The other
 * partial part of ClearTags gives the migrator the migration Id and the Target model, read from
 * the class's resources, so that it can place this step in the migration history. Down mirrors Up,
 * naming the same tables in reverse order.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class ClearTags : DbMigration
    {
        /// <summary>
        /// Runs when the database is upgraded through this migration. Each call names a
        /// schema-qualified table and the column to remove. The schema prefix must match where the
        /// table lives, since dict.RateVariant and dbo.RateVariant would be different tables.
        /// Dropping the column throws away the stored tag text in every row, and nothing here
        /// copies it elsewhere first.
        /// </summary>
        public override void Up()
        {
            // The list starts at dbo.CustomFieldValue and ends at dbo.UserProfile. Down walks the
            // same list backwards, so a table added or removed here needs a matching change at the
            // mirrored place in Down.
            DropColumn("dbo.CustomFieldValue", "SerializedTags");
            DropColumn("dict.CustomDictionaryValue", "SerializedTags");
            DropColumn("dict.CurrencyExchangeRate", "SerializedTags");
            DropColumn("dict.TransactionCodeAccountType", "SerializedTags");
            DropColumn("dict.TransactionCodeGroupBookingStatus", "SerializedTags");
            DropColumn("dict.TransactionCodeReservationStatus", "SerializedTags");
            DropColumn("dict.TransactionCodeTax", "SerializedTags");
            DropColumn("dict.TaxTransactionDefinition", "SerializedTags");
            // Folio, FolioPocket and Transaction sit in dbo, while the transaction code tables
            // just above sit in dict. Mixing schemas in one migration works because each call
            // carries its own qualifier.
            DropColumn("dbo.Folio", "SerializedTags");
            DropColumn("dbo.AutoTransferInstruction", "SerializedTags");
            DropColumn("dbo.FolioPocket", "SerializedTags");
            DropColumn("dbo.Transaction", "SerializedTags");
            DropColumn("dbo.ExternalDeviceOperation", "SerializedTags");
            DropColumn("dbo.PropertyAuditLog", "SerializedTags");
            DropColumn("dbo.PropertyAuditLogItem", "SerializedTags");
            DropColumn("dbo.PropertyAuditContent", "SerializedTags");
            DropColumn("dbo.GroupBookingAgent", "SerializedTags");
            DropColumn("dict.RateApplicablePackage", "SerializedTags");
            DropColumn("dict.RateApplicableRoomType", "SerializedTags");
            DropColumn("dbo.CleaningAssignment", "SerializedTags");
            DropColumn("dbo.Quota", "SerializedTags");
            DropColumn("dbo.QuotaItem", "SerializedTags");
            DropColumn("dbo.QuotaItemPackage", "SerializedTags");
            DropColumn("dbo.RoomBlock", "SerializedTags");
            DropColumn("dbo.QuotaItemServiceItemVariant", "SerializedTags");
            DropColumn("dict.ServiceItemVariant", "SerializedTags");
            // The table names alone do not tell whether rows in one table point to rows in
            // another. Order only matters where the database itself ties a constraint or index to
            // the column being dropped.
            DropColumn("dict.PackageItem", "SerializedTags");
            DropColumn("dbo.SharedBooking", "SerializedTags");
            DropColumn("dbo.SharedTimeline", "SerializedTags");
            DropColumn("dbo.ReservationTimeline", "SerializedTags");
            DropColumn("dbo.ReservationTimelinePackage", "SerializedTags");
            DropColumn("dbo.ReservationTimelineServiceItem", "SerializedTags");
            DropColumn("dbo.DocumentData", "SerializedTags");
            DropColumn("dbo.GuestAddress", "SerializedTags");
            DropColumn("dbo.GuestPhone", "SerializedTags");
            DropColumn("dbo.VisaData", "SerializedTags");
            DropColumn("dbo.ReservationAgent", "SerializedTags");
            // CompanyComission is spelled exactly as the table is named. The call has to match the
            // existing table name, or the drop fails when the migration runs.
            DropColumn("dbo.CompanyComission", "SerializedTags");
            DropColumn("dbo.ReservationStatusChangeLog", "SerializedTags");
            DropColumn("dbo.RepairRequest", "SerializedTags");
            DropColumn("dict.RoomTypeAvailableCleaning", "SerializedTags");
            DropColumn("dict.RoomTypeCyclicCleaning", "SerializedTags");
            DropColumn("dict.RateVariantMatrixRow", "SerializedTags");
            DropColumn("dict.RateVariantMatrixCell", "SerializedTags");
            DropColumn("dict.RateVariantMatrixColumn", "SerializedTags");
            DropColumn("dict.RateVariant", "SerializedTags");
            // Most of the RateVariant tables are in dict, but PropertyCalendar on the next line is
            // in dbo. Check the schema of each line, not just the pattern of the neighbouring
            // lines.
            DropColumn("dict.RateVariantDayType", "SerializedTags");
            DropColumn("dbo.PropertyCalendar", "SerializedTags");
            DropColumn("dict.RateVariantSeasonCode", "SerializedTags");
            DropColumn("dict.RateVariantRateStayPeriod", "SerializedTags");
            DropColumn("dict.RateStayPeriod", "SerializedTags");
            DropColumn("dict.RateVariantMatrixRowPackage", "SerializedTags");
            DropColumn("dbo.CompanyContactInfo", "SerializedTags");
            DropColumn("dbo.GroupBookingStatusChangeLog", "SerializedTags");
            DropColumn("dbo.MarketingData", "SerializedTags");
            // PropertyDailyStats is the only table in the cache schema listed here. Its column is
            // dropped in the same run as all the others.
            DropColumn("cache.PropertyDailyStats", "SerializedTags");
            DropColumn("dbo.PropertyManagementCalendar", "SerializedTags");
            DropColumn("dict.TagGroupEntityType", "SerializedTags");
            DropColumn("dbo.UserProfileProperty", "SerializedTags");
            DropColumn("dbo.UserProfile", "SerializedTags");
        }
        
        /// <summary>
        /// Runs when the database is rolled back to before this migration. It restores the shape of
        /// the column on each table Up touched, as a non-null string of at most 2000 characters,
        /// but not its contents. Rows come back without the tag text that Up threw away, so a
        /// rollback followed by a new upgrade does not recover any data.
        /// </summary>
        public override void Down()
        {
            // The first AddColumn is for dbo.UserProfile, which was the last table dropped in Up.
            // This pairing holds line by line all the way down; for example, dict.RateVariant is
            // dropped 46th in Up and restored 15th here.
            AddColumn("dbo.UserProfile", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            // Adding a non-null column to a table that already has rows means those rows must get
            // some value. No defaultValue is passed here, so what existing rows receive is left to
            // the migration SQL generator for the target database.
            AddColumn("dbo.UserProfileProperty", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dict.TagGroupEntityType", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.PropertyManagementCalendar", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("cache.PropertyDailyStats", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.MarketingData", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.GroupBookingStatusChangeLog", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.CompanyContactInfo", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dict.RateVariantMatrixRowPackage", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dict.RateStayPeriod", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dict.RateVariantRateStayPeriod", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dict.RateVariantSeasonCode", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.PropertyCalendar", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dict.RateVariantDayType", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dict.RateVariant", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dict.RateVariantMatrixColumn", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            // All sixty AddColumn calls use the same definition, so the restored column has the
            // same shape on every table. If one of them is edited, edit the rest to match, or the
            // tables end up with different column definitions after a rollback.
            AddColumn("dict.RateVariantMatrixCell", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dict.RateVariantMatrixRow", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dict.RoomTypeCyclicCleaning", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dict.RoomTypeAvailableCleaning", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.RepairRequest", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.ReservationStatusChangeLog", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.CompanyComission", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.ReservationAgent", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.VisaData", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.GuestPhone", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.GuestAddress", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.DocumentData", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.ReservationTimelineServiceItem", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.ReservationTimelinePackage", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.ReservationTimeline", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.SharedTimeline", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.SharedBooking", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dict.PackageItem", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dict.ServiceItemVariant", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.QuotaItemServiceItemVariant", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.RoomBlock", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.QuotaItemPackage", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.QuotaItem", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.Quota", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.CleaningAssignment", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            // RateApplicableRoomType and RateApplicablePackage are added here in the opposite
            // order to how Up dropped them. The same reversal applies to every neighbouring pair
            // in this method.
            AddColumn("dict.RateApplicableRoomType", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dict.RateApplicablePackage", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.GroupBookingAgent", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.PropertyAuditContent", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.PropertyAuditLogItem", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.PropertyAuditLog", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.ExternalDeviceOperation", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            // The Transaction table is named dbo.Transaction. Because the migration SQL generator
            // quotes the identifier, the name is accepted even though it is also a SQL keyword.
            AddColumn("dbo.Transaction", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.FolioPocket", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.AutoTransferInstruction", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dbo.Folio", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dict.TaxTransactionDefinition", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dict.TransactionCodeTax", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dict.TransactionCodeReservationStatus", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dict.TransactionCodeGroupBookingStatus", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dict.TransactionCodeAccountType", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dict.CurrencyExchangeRate", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            AddColumn("dict.CustomDictionaryValue", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
            // CustomFieldValue, the first table Up dropped, is restored last, which completes the
            // reverse order. After this call, every table Up touched carries the SerializedTags
            // column again.
            AddColumn("dbo.CustomFieldValue", "SerializedTags", c => c.String(nullable: false, maxLength: 2000));
        }
    }
}
