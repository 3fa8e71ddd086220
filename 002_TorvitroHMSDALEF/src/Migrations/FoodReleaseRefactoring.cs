/*
 * Moves dbo.ServiceItemReleaseFact off its ReservationTimelineServiceItemId link and onto three
 * new links to dbo.Folio, dict.ServiceItemVariant and dbo.Transaction. Up adds each new column
 * with an index and a foreign key, then drops the old column. Down runs the same steps in reverse.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class FoodReleaseRefactoring : DbMigration
    {
        public override void Up()
        {
            // The foreign key and then the index on the old column go first, because its column
            // can only be dropped once nothing refers to it.
            DropForeignKey("dbo.ServiceItemReleaseFact", "ReservationTimelineServiceItemId", "dbo.ReservationTimelineServiceItem");
            DropIndex("dbo.ServiceItemReleaseFact", new[] { "ReservationTimelineServiceItemId" });
            AddColumn("dbo.ServiceItemReleaseFact", "FolioId", c => c.Long(nullable: false));
            AddColumn("dbo.ServiceItemReleaseFact", "ServiceItemVariantId", c => c.Long(nullable: false));
            // TransactionId is the only nullable new column, so a release fact may exist without a
            // transaction.
            AddColumn("dbo.ServiceItemReleaseFact", "TransactionId", c => c.Long());
            CreateIndex("dbo.ServiceItemReleaseFact", "FolioId");
            CreateIndex("dbo.ServiceItemReleaseFact", "ServiceItemVariantId");
            CreateIndex("dbo.ServiceItemReleaseFact", "TransactionId");
            AddForeignKey("dbo.ServiceItemReleaseFact", "FolioId", "dbo.Folio", "Id");
            AddForeignKey("dbo.ServiceItemReleaseFact", "ServiceItemVariantId", "dict.ServiceItemVariant", "Id");
            // Only this key cascades: deleting a Transaction deletes its release facts, while
            // Folio and variant rows stay protected.
            AddForeignKey("dbo.ServiceItemReleaseFact", "TransactionId", "dbo.Transaction", "Id", cascadeDelete: true);
            // The old column is dropped last, after its key and index are gone and the new links
            // are in place.
            DropColumn("dbo.ServiceItemReleaseFact", "ReservationTimelineServiceItemId");
        }
        
        public override void Down()
        {
            // The old column is re-added first, but its index and key wait until the new keys,
            // indexes and columns are dropped.
            AddColumn("dbo.ServiceItemReleaseFact", "ReservationTimelineServiceItemId", c => c.Long(nullable: false));
            DropForeignKey("dbo.ServiceItemReleaseFact", "TransactionId", "dbo.Transaction");
            DropForeignKey("dbo.ServiceItemReleaseFact", "ServiceItemVariantId", "dict.ServiceItemVariant");
            DropForeignKey("dbo.ServiceItemReleaseFact", "FolioId", "dbo.Folio");
            DropIndex("dbo.ServiceItemReleaseFact", new[] { "TransactionId" });
            DropIndex("dbo.ServiceItemReleaseFact", new[] { "ServiceItemVariantId" });
            DropIndex("dbo.ServiceItemReleaseFact", new[] { "FolioId" });
            DropColumn("dbo.ServiceItemReleaseFact", "TransactionId");
            DropColumn("dbo.ServiceItemReleaseFact", "ServiceItemVariantId");
            DropColumn("dbo.ServiceItemReleaseFact", "FolioId");
            CreateIndex("dbo.ServiceItemReleaseFact", "ReservationTimelineServiceItemId");
            AddForeignKey("dbo.ServiceItemReleaseFact", "ReservationTimelineServiceItemId", "dbo.ReservationTimelineServiceItem", "Id");
        }
    }
}
