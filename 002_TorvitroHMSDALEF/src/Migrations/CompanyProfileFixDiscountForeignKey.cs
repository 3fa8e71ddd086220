/*
 * Moves the foreign key on dbo.CompanyProfile.PayerDiscountId from dict.Rate to dict.Discount on
 * upgrade, and back on downgrade.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class CompanyProfileFixDiscountForeignKey : DbMigration
    {
        public override void Up()
        {
            // The old constraint is dropped before the new one is added. Adding fails if existing
            // values have no matching Id in the target table.
            DropForeignKey("dbo.CompanyProfile", "PayerDiscountId", "dict.Rate");
            AddForeignKey("dbo.CompanyProfile", "PayerDiscountId", "dict.Discount", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.CompanyProfile", "PayerDiscountId", "dict.Discount");
            AddForeignKey("dbo.CompanyProfile", "PayerDiscountId", "dict.Rate", "Id");
        }
    }
}
