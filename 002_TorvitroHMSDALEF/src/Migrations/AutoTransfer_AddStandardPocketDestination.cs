/*
 * Lets an auto-transfer instruction reference a standard folio pocket from the dict schema as well
 * as a folio pocket. Up adds a nullable column for the new reference and makes the existing
 * folio-pocket column nullable; Down restores the single required reference.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AutoTransfer_AddStandardPocketDestination : DbMigration
    {
        public override void Up()
        {
            // The key and index are dropped first because SQL Server will not alter a column that
            // an index or constraint depends on; both are recreated after the change.
            DropForeignKey("dbo.AutoTransferInstruction", "DestinationPocketId", "dbo.FolioPocket");
            DropIndex("dbo.AutoTransferInstruction", new[] { "DestinationPocketId" });
            AddColumn("dbo.AutoTransferInstruction", "DestinationStandardFolioPocketId", c => c.Long());
            AlterColumn("dbo.AutoTransferInstruction", "DestinationPocketId", c => c.Long());
            CreateIndex("dbo.AutoTransferInstruction", "DestinationPocketId");
            CreateIndex("dbo.AutoTransferInstruction", "DestinationStandardFolioPocketId");
            AddForeignKey("dbo.AutoTransferInstruction", "DestinationStandardFolioPocketId", "dict.StandardFolioPocket", "Id");
            // Neither new key cascades deletes, unlike the key that Down restores.
            AddForeignKey("dbo.AutoTransferInstruction", "DestinationPocketId", "dbo.FolioPocket", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.AutoTransferInstruction", "DestinationPocketId", "dbo.FolioPocket");
            DropForeignKey("dbo.AutoTransferInstruction", "DestinationStandardFolioPocketId", "dict.StandardFolioPocket");
            DropIndex("dbo.AutoTransferInstruction", new[] { "DestinationStandardFolioPocketId" });
            DropIndex("dbo.AutoTransferInstruction", new[] { "DestinationPocketId" });
            // This fails while any instruction has no DestinationPocketId.
            AlterColumn("dbo.AutoTransferInstruction", "DestinationPocketId", c => c.Long(nullable: false));
            DropColumn("dbo.AutoTransferInstruction", "DestinationStandardFolioPocketId");
            CreateIndex("dbo.AutoTransferInstruction", "DestinationPocketId");
            AddForeignKey("dbo.AutoTransferInstruction", "DestinationPocketId", "dbo.FolioPocket", "Id", cascadeDelete: true);
        }
    }
}
