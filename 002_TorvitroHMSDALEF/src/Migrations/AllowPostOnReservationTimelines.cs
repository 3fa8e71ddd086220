/*
 * Adds a non-null boolean AllowPostOnReservationTimelines column to dict.ServiceGroup on upgrade
 * and removes it again on downgrade.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AllowPostOnReservationTimelines : DbMigration
    {
        public override void Up()
        {
            AddColumn("dict.ServiceGroup", "AllowPostOnReservationTimelines", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // Dropping the column discards every stored flag value.
            DropColumn("dict.ServiceGroup", "AllowPostOnReservationTimelines");
        }
    }
}
