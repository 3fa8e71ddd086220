/*
 * Adds stay price amount, currency and original local currency columns to ReservationTimeline,
 * filled from StayPriceLocalCurrencyAmount and StayPriceLocalCurrencyId. Up adds them nullable,
 * copies the old values, then makes them non-null; Down drops them and makes
 * StayPriceLocalCurrencyId nullable again.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ResTimelineCurrencyAmount : DbMigration
    {
        public override void Up()
        {
            // Remove old indices
            DropIndex("dbo.ReservationTimeline", new[] { "StayPriceLocalCurrencyId" });

            // Add new columns
            AddColumn("dbo.ReservationTimeline", "StayPriceAmount", c => c.Decimal(nullable: true, precision: 18, scale: 2));
            // Added nullable because SQL Server rejects a non-null column without a default on a
            // table that already has rows.
            AddColumn("dbo.ReservationTimeline", "StayPriceCurrencyId", c => c.Long(nullable: true));
            AddColumn("dbo.ReservationTimeline", "OriginalStayPriceLocalCurrencyId", c => c.Long(nullable: true));
            
            // Update new fields from obsoleted ones
            Sql(@"update dbo.ReservationTimeline set StayPriceAmount = StayPriceLocalCurrencyAmount, StayPriceCurrencyId = StayPriceLocalCurrencyId, OriginalStayPriceLocalCurrencyId = StayPriceLocalCurrencyId");
            
            // Restore nullable attribute
            AlterColumn("dbo.ReservationTimeline", "StayPriceAmount", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // These alters only succeed if the copy left no nulls, so every existing row needs
            // StayPriceLocalCurrencyAmount and StayPriceLocalCurrencyId set.
            AlterColumn("dbo.ReservationTimeline", "StayPriceCurrencyId", c => c.Long(nullable: false));
            AlterColumn("dbo.ReservationTimeline", "OriginalStayPriceLocalCurrencyId", c => c.Long(nullable: false));

            // This is why the index on StayPriceLocalCurrencyId was dropped first: SQL Server
            // refuses to alter a column that an index depends on.
            AlterColumn("dbo.ReservationTimeline", "StayPriceLocalCurrencyId", c => c.Long(nullable: false));

            // Recreate indeces and foreign keys
            CreateIndex("dbo.ReservationTimeline", "StayPriceLocalCurrencyId");
            CreateIndex("dbo.ReservationTimeline", "StayPriceCurrencyId");
            CreateIndex("dbo.ReservationTimeline", "OriginalStayPriceLocalCurrencyId");
            // Only the two new currency columns get foreign keys here; StayPriceLocalCurrencyId
            // regains just its index.
            AddForeignKey("dbo.ReservationTimeline", "OriginalStayPriceLocalCurrencyId", "dict.Currency", "Id");
            AddForeignKey("dbo.ReservationTimeline", "StayPriceCurrencyId", "dict.Currency", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.ReservationTimeline", "StayPriceCurrencyId", "dict.Currency");
            DropForeignKey("dbo.ReservationTimeline", "OriginalStayPriceLocalCurrencyId", "dict.Currency");
            DropIndex("dbo.ReservationTimeline", new[] { "OriginalStayPriceLocalCurrencyId" });
            DropIndex("dbo.ReservationTimeline", new[] { "StayPriceCurrencyId" });
            DropIndex("dbo.ReservationTimeline", new[] { "StayPriceLocalCurrencyId" });
            // The copied amounts and currencies are lost along with the dropped columns.
            AlterColumn("dbo.ReservationTimeline", "StayPriceLocalCurrencyId", c => c.Long());
            DropColumn("dbo.ReservationTimeline", "OriginalStayPriceLocalCurrencyId");
            DropColumn("dbo.ReservationTimeline", "StayPriceCurrencyId");
            DropColumn("dbo.ReservationTimeline", "StayPriceAmount");
            CreateIndex("dbo.ReservationTimeline", "StayPriceLocalCurrencyId");
        }
    }
}
