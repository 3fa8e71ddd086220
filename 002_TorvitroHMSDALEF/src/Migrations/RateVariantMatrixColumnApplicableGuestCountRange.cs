/*
 * Replaces the single ApplicableGuestCount of rate variant matrix columns with a From/To range,
 * turning each existing value into a one-value range; Down collapses the range back.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;

    public partial class RateVariantMatrixColumnApplicableGuestCountRange : DbMigration
    {
        public override void Up()
        {
            // Non-nullable with default 0 so existing rows get a value before the update
            // overwrites it.
            AddColumn("dict.RateVariantMatrixColumn", "ApplicableGuestCountFrom", c => c.Int(nullable: false, defaultValue: 0));
            AddColumn("dict.RateVariantMatrixColumn", "ApplicableGuestCountTo", c => c.Int(nullable: false, defaultValue: 0));
            // Runs before the old column is dropped; a count of 2 becomes From 2, To 2.
            Sql(@"
update dict.RateVariantMatrixColumn
set 
    ApplicableGuestCountFrom = ApplicableGuestCount,
    ApplicableGuestCountTo = ApplicableGuestCount
");
            DropColumn("dict.RateVariantMatrixColumn", "ApplicableGuestCount");
        }
        
        public override void Down()
        {
            AddColumn("dict.RateVariantMatrixColumn", "ApplicableGuestCount", c => c.Int(nullable: false, defaultValue: 0));
            // Keeps only the lower bound, so a range of 2 to 4 comes back as 2.
            Sql(@"
update dict.RateVariantMatrixColumn
set ApplicableGuestCount = ApplicableGuestCountFrom
");
            DropColumn("dict.RateVariantMatrixColumn", "ApplicableGuestCountTo");
            DropColumn("dict.RateVariantMatrixColumn", "ApplicableGuestCountFrom");
        }
    }
}
