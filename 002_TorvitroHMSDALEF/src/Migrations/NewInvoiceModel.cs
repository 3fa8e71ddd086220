/*
 * Defines an Entity Framework schema migration that adds an invoice transaction table and new flag
 * and template columns to existing invoice and dictionary tables. Up builds the table with its
 * keys and indexes, then adds the columns. Down reverses this, removing constraints and indexes
 * before columns and the table. The other partial half of the class supplies the migration id and
 * target model.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class NewInvoiceModel : DbMigration
    {
        /// <summary>
        /// Runs when the database is migrated forward to this migration.
        /// </summary>
        public override void Up()
        {
            // InvoiceId and CurrencyId are required links, while TransactionCodeId and both user
            // ids are nullable, so those references are optional; RowVersion is store-generated
            // for concurrency checks, and each foreign key column gets its own index.
            CreateTable(
                "dbo.InvoiceTransaction",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        InvoiceId = c.Long(nullable: false),
                        Code = c.String(nullable: false),
                        Price = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Amount = c.Decimal(nullable: false, precision: 18, scale: 2),
                        CurrencyId = c.Long(nullable: false),
                        TransactionCodeId = c.Long(),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedTs = c.DateTime(nullable: false),
                        ModifiedTs = c.DateTime(nullable: false),
                        ModifiedUserId = c.Long(),
                        CreatedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("dict.Currency", t => t.CurrencyId)
                .ForeignKey("dbo.Invoice", t => t.InvoiceId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dict.TransactionCode", t => t.TransactionCodeId)
                .Index(t => t.InvoiceId)
                .Index(t => t.CurrencyId)
                .Index(t => t.TransactionCodeId)
                .Index(t => t.ModifiedUserId)
                .Index(t => t.CreatedUserId);
            
            // These boolean columns are non-nullable.
            AddColumn("dict.TransactionCode", "RequireDetalization", c => c.Boolean(nullable: false));
            AddColumn("dbo.Invoice", "Strict", c => c.Boolean(nullable: false));
            AddColumn("dict.InvoiceType", "Strict", c => c.Boolean(nullable: false));
            // NumberTemplate has no nullable flag or length given, so it is a nullable string of
            // unlimited length.
            AddColumn("dict.InvoiceType", "NumberTemplate", c => c.String());
            AddColumn("dict.ServiceItemVariant", "AllowCustomPrice", c => c.Boolean(nullable: false));
        }
        
        /// <summary>
        /// Undoes Up in reverse order so nothing is dropped while something still depends on it.
        /// </summary>
        public override void Down()
        {
            // Foreign keys go first, since they reference the columns and tables dropped below.
            DropForeignKey("dbo.InvoiceTransaction", "TransactionCodeId", "dict.TransactionCode");
            DropForeignKey("dbo.InvoiceTransaction", "ModifiedUserId", "security.User");
            DropForeignKey("dbo.InvoiceTransaction", "InvoiceId", "dbo.Invoice");
            DropForeignKey("dbo.InvoiceTransaction", "CurrencyId", "dict.Currency");
            DropForeignKey("dbo.InvoiceTransaction", "CreatedUserId", "security.User");
            // Indexes on the new table are removed before the table itself.
            DropIndex("dbo.InvoiceTransaction", new[] { "CreatedUserId" });
            DropIndex("dbo.InvoiceTransaction", new[] { "ModifiedUserId" });
            DropIndex("dbo.InvoiceTransaction", new[] { "TransactionCodeId" });
            DropIndex("dbo.InvoiceTransaction", new[] { "CurrencyId" });
            DropIndex("dbo.InvoiceTransaction", new[] { "InvoiceId" });
            // Added columns are dropped in the reverse of the order Up added them.
            DropColumn("dict.ServiceItemVariant", "AllowCustomPrice");
            DropColumn("dict.InvoiceType", "NumberTemplate");
            DropColumn("dict.InvoiceType", "Strict");
            DropColumn("dbo.Invoice", "Strict");
            DropColumn("dict.TransactionCode", "RequireDetalization");
            // The table is dropped last, once its constraints and indexes are gone.
            DropTable("dbo.InvoiceTransaction");
        }
    }
}
