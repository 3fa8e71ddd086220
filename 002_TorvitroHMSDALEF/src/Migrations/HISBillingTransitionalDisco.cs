/*
 * Adds the dbo.TradeTransitions table when the migration is applied and drops it when reverted;
 * the matching designer part supplies the Id and model snapshot that EF records.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class HISBillingTransitionalDisco : DbMigration
    {
        public override void Up()
        {
            // ID is assigned by the server, and SyncVersion is a rowversion the server stamps and
            // changes on every update. InvoiceID and RefDocTrasactionID are plain nullable longs
            // with no key or index.
            CreateTable(
                "dbo.TradeTransitions",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        InvoiceID = c.Long(),
                        RefDocTrasactionID = c.Long(),
                        DocTransType = c.String(maxLength: 15),
                        SyncVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        Deleted = c.Boolean(nullable: false),
                        RActive = c.Boolean(nullable: false),
                        CreatedOn = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        public override void Down()
        {
            // Dropping the table discards every row in it.
            DropTable("dbo.TradeTransitions");
        }
    }
}
