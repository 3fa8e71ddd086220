/*
 * Adds a stay-price amount and currency id to dbo.ReservationTimeline, fills them from the
 * local-currency columns, then makes them required and links the currency id to dict.Currency.
 * Down undoes these steps in reverse order.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimelineOriginalStayAmount : DbMigration
    {
        public override void Up()
        {
            // Both columns start nullable so they can be added to a table that already has rows.
            AddColumn("dbo.ReservationTimeline", "OriginalStayPriceAmount", c => c.Decimal(nullable: true, precision: 18, scale: 2));
            AddColumn("dbo.ReservationTimeline", "OriginalStayPriceCurrencyId", c => c.Long(nullable: true));

            // Copies each row's local-currency values, so the NOT NULL change below succeeds only
            // if those source values are non-null.
            Sql(@"
update ReservationTimeline 
set 
    OriginalStayPriceAmount = OriginalStayPriceLocalCurrencyAmount, 
    OriginalStayPriceCurrencyId = OriginalStayPriceLocalCurrencyId
");

            AlterColumn("dbo.ReservationTimeline", "OriginalStayPriceAmount", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ReservationTimeline", "OriginalStayPriceCurrencyId", c => c.Long(nullable: false));
            CreateIndex("dbo.ReservationTimeline", "OriginalStayPriceCurrencyId");
            AddForeignKey("dbo.ReservationTimeline", "OriginalStayPriceCurrencyId", "dict.Currency", "Id");
        }
        
        public override void Down()
        {
            // The foreign key is dropped first because it depends on the index and column.
            DropForeignKey("dbo.ReservationTimeline", "OriginalStayPriceCurrencyId", "dict.Currency");
            DropIndex("dbo.ReservationTimeline", new[] { "OriginalStayPriceCurrencyId" });
            DropColumn("dbo.ReservationTimeline", "OriginalStayPriceCurrencyId");
            DropColumn("dbo.ReservationTimeline", "OriginalStayPriceAmount");
        }
    }
}
