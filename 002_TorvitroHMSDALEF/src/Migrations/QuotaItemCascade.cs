/*
 * Rebuilds the OccupationMatrix-to-QuotaItem foreign key with cascade delete in Up, and restores
 * the plain key in Down.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class QuotaItemCascade : DbMigration
    {
        public override void Up()
        {
            // Dropped before re-adding, since both keys get the same default name and cannot
            // coexist.
            DropForeignKey("dbo.OccupationMatrix", "QuotaItemId", "dbo.QuotaItem");
            AddForeignKey("dbo.OccupationMatrix", "QuotaItemId", "dbo.QuotaItem", "Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.OccupationMatrix", "QuotaItemId", "dbo.QuotaItem");
            AddForeignKey("dbo.OccupationMatrix", "QuotaItemId", "dbo.QuotaItem", "Id");
        }
    }
}
