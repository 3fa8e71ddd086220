/*
 * Widens dict.Discount.DiscountAmount from two to three decimal places at precision 18, and Down
 * restores two.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DiscountPrecision : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dict.Discount", "DiscountAmount", c => c.Decimal(nullable: false, precision: 18, scale: 3));
        }
        
        public override void Down()
        {
            // Going back to scale 2 cannot keep a third decimal, so a stored 12.345 is no longer
            // held exactly.
            AlterColumn("dict.Discount", "DiscountAmount", c => c.Decimal(nullable: false, precision: 18, scale: 2));
        }
    }
}
