/*
 * Adds two non-nullable integer columns, StandardGuestCount and MaxGuestCount, to the
 * PropertyDailyStats table in the cache schema; Down drops them again in reverse order, discarding
 * their data.
 */
using System.Data.Entity.Migrations;
    
namespace Torvitro.HMS.DAL.EF.Migrations
{
    public partial class PropertyDailyStats_Places : DbMigration
    {
        public override void Up()
        {
            AddColumn("cache.PropertyDailyStats", "StandardGuestCount", c => c.Int(nullable: false));
            AddColumn("cache.PropertyDailyStats", "MaxGuestCount", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("cache.PropertyDailyStats", "MaxGuestCount");
            DropColumn("cache.PropertyDailyStats", "StandardGuestCount");
        }
    }
}
