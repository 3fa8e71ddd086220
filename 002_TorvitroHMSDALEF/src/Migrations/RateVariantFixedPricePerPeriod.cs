/*
 * Adds a required FixedPricePerPeriod flag to rate variants, and rolling back drops it.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class RateVariantFixedPricePerPeriod : DbMigration
    {
        public override void Up()
        {
            // The column is not nullable, so every existing rate variant needs a value when it is
            // added.
            AddColumn("dict.RateVariant", "FixedPricePerPeriod", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dict.RateVariant", "FixedPricePerPeriod");
        }
    }
}
