/*
 * Widens the Name column of 55 tables in the dict schema from 64 to 255 characters, and narrows it
 * back when the migration is reverted. Entity Framework runs Up when the database moves forward
 * past this migration and Down when it is rolled back below it. The migration is found by the Id
 * in the designer half of this partial class, and Entity Framework orders migrations by that
 * string. Its Target resource holds the model snapshot taken after this change, which later
 * migrations are diffed against. Each call is independent, touching a single column, and no data
 * is copied or converted.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ExtendNameLength : DbMigration
    {
        /// <summary>
        /// Issues one ALTER COLUMN per table, in a fixed order, setting Name to a non-null string
        /// of at most 255 characters; with no unicode flag given, Entity Framework's SQL Server
        /// generator emits nvarchar(255). Widening only raises the limit, so every existing value
        /// still fits and no row is changed. For example, a 100-character room name would be
        /// rejected before Up and accepted after it. To cover another table, add a matching line
        /// here and in Down, or the two methods stop being exact inverses.
        /// </summary>
        public override void Up()
        {
            // AlterColumn replaces the whole column definition rather than patching the length
            // alone, so nullable: false is stated again on each line to keep the NOT NULL
            // constraint in place after the change.
            AlterColumn("dict.AccessArea", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.Property", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.Rate", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.Package", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.TransactionCode", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.BusinessUnit", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.CreditCardTerminal", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.Workstation", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.ExternalDevice", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.ExternalDeviceInterface", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.FiscalPrinter", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.CreditCardType", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.StandardFolioPocket", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.RevenueType", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.TaxDefinition", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.Formula", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.TaxSchema", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.CustomField", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.Discount", "Name", c => c.String(nullable: false, maxLength: 255));
            // Every table here is altered the same way, and an empty string still satisfies
            // nullable: false because only null is excluded. Widening a column never shortens or
            // drops the text already stored in it.
            AlterColumn("dict.Room", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.CleaningType", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.Exposure", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.Currency", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.InvoiceType", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.PrintableForm", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.ManualRateChangeReason", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.RoomType", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.RoomTypeCategory", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.RoomTypeClass", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.DayType", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.SeasonCode", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.ServiceItem", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.Department", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.ServiceGroup", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.GuaranteeKind", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.Country", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.CountryType", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.DocumentType", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.Language", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.VisaType", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.WaitList", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.Location", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.RepairType", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.TransactionType", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.TransactionTypeGroup", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.BookingSource", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.GeoCode", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.MarketSegment", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.OpenCode", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.TrackCode", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.GuestClass", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.EntityType", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.Report", "Name", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dict.TagGroup", "Name", c => c.String(nullable: false, maxLength: 255));
            // Tag is the last column widened; Down begins with this same table and walks the list
            // back up to AccessArea.
            AlterColumn("dict.Tag", "Name", c => c.String(nullable: false, maxLength: 255));
        }
        
        /// <summary>
        /// Restores each Name column to a non-null string of at most 64 characters, naming the
        /// tables in the reverse of Up's order. Each statement alters a different column, so that
        /// order does not change the end state. Narrowing checks existing data: if any row holds a
        /// Name longer than 64 characters, for example a 100-character name saved after Up ran, SQL
        /// Server rejects that ALTER COLUMN and the rollback stops with a database error. Such
        /// values must be shortened before Down can finish.
        /// </summary>
        public override void Down()
        {
            // nullable: false is repeated here for the same reason as in Up, because AlterColumn
            // rewrites the full definition and would otherwise leave the column nullable.
            AlterColumn("dict.Tag", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.TagGroup", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.Report", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.EntityType", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.GuestClass", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.TrackCode", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.OpenCode", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.MarketSegment", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.GeoCode", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.BookingSource", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.TransactionTypeGroup", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.TransactionType", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.RepairType", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.Location", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.WaitList", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.VisaType", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.Language", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.DocumentType", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.CountryType", "Name", c => c.String(nullable: false, maxLength: 64));
            // Country is narrowed like every other table, so a stored country name longer than 64
            // characters would stop the rollback at this line.
            AlterColumn("dict.Country", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.GuaranteeKind", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.ServiceGroup", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.Department", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.ServiceItem", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.SeasonCode", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.DayType", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.RoomTypeClass", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.RoomTypeCategory", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.RoomType", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.ManualRateChangeReason", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.PrintableForm", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.InvoiceType", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.Currency", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.Exposure", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.CleaningType", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.Room", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.Discount", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.CustomField", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.TaxSchema", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.Formula", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.TaxDefinition", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.RevenueType", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.StandardFolioPocket", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.CreditCardType", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.FiscalPrinter", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.ExternalDeviceInterface", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.ExternalDevice", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.Workstation", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.CreditCardTerminal", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.BusinessUnit", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.TransactionCode", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.Package", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.Rate", "Name", c => c.String(nullable: false, maxLength: 64));
            AlterColumn("dict.Property", "Name", c => c.String(nullable: false, maxLength: 64));
            // AccessArea, the first column widened in Up, is the last one narrowed, after which
            // all 55 Name columns are back at 64 characters and the schema again matches the model
            // from before this migration.
            AlterColumn("dict.AccessArea", "Name", c => c.String(nullable: false, maxLength: 64));
        }
    }
}
