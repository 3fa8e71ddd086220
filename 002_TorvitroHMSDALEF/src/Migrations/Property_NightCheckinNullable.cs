/*
 * Makes NightCheckinTime and NightCheckoutTime in dict.Property nullable in Up and required again
 * in Down.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Property_NightCheckinNullable : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dict.Property", "NightCheckinTime", c => c.Time(precision: 7));
            AlterColumn("dict.Property", "NightCheckoutTime", c => c.Time(precision: 7));
        }
        
        public override void Down()
        {
            // Restoring NOT NULL fails if any row holds a null in either column when Down runs.
            AlterColumn("dict.Property", "NightCheckoutTime", c => c.Time(nullable: false, precision: 7));
            AlterColumn("dict.Property", "NightCheckinTime", c => c.Time(nullable: false, precision: 7));
        }
    }
}
