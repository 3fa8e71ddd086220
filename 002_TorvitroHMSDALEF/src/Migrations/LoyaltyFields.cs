/*
 * Adds nullable LoyaltyCardNo and PromoCode text columns to dbo.Reservation; Down drops them again
 * in reverse order of creation.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class LoyaltyFields : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Reservation", "LoyaltyCardNo", c => c.String());
            AddColumn("dbo.Reservation", "PromoCode", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Reservation", "PromoCode");
            DropColumn("dbo.Reservation", "LoyaltyCardNo");
        }
    }
}
