/*
 * Creates the database schema for invoicing: invoices, numbered invoice blanks, an invoice-type
 * dictionary and a link table between invoice types and transaction codes. It also connects
 * existing transactions to invoices through a new nullable column. Up builds the four tables and
 * then extends dbo.Transaction; Down undoes each of those steps in reverse dependency order. The
 * companion partial declaration supplies the migration Id and the stored target model, which
 * Entity Framework uses to order this migration and compare it with the current model. Every new
 * table shares the same audit shape: an identity long key, a rowversion Timestamp,
 * CreatedOn/ModifiedOn, and optional creator and modifier links to security.User.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Invoices : DbMigration
    {
        /// <summary>
        /// Applies the schema change. Each foreign key column also gets its own index, so lookups
        /// and joins from the referenced tables do not scan these tables.
        /// </summary>
        public override void Up()
        {
            // InvoiceTypeId is required, but InvoiceBlankId and FolioId are nullable, so an
            // invoice can exist without a blank or a folio. Number is capped at 8 characters.
            // Strings without maxLength, such as PrefixSerieNumber, get no length limit. Timestamp
            // is a rowversion, which the database sets itself and changes on every row update.
            CreateTable(
                "dbo.Invoice",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        InvoiceTypeId = c.Long(nullable: false),
                        PrefixSerieNumber = c.String(),
                        InvoiceBlankId = c.Long(),
                        InvoiceDate = c.DateTime(nullable: false),
                        PaymentDeadline = c.DateTime(nullable: false),
                        Number = c.String(maxLength: 8),
                        FolioId = c.Long(),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedOn = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("dbo.Folio", t => t.FolioId)
                .ForeignKey("dbo.InvoiceBlank", t => t.InvoiceBlankId)
                .ForeignKey("dict.InvoiceType", t => t.InvoiceTypeId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .Index(t => t.InvoiceTypeId)
                .Index(t => t.InvoiceBlankId)
                .Index(t => t.FolioId)
                .Index(t => t.ModifiedUserId)
                .Index(t => t.CreatedUserId);
            
            // StartNumber and EndNumber are stored as strings of up to 64 characters, not as
            // numbers, so comparing them in the database follows string ordering. UsedOnFolioId
            // stays null until a folio is linked. AvailabilityDate and ServingYear are both
            // optional.
            CreateTable(
                "dbo.InvoiceBlank",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        InvoiceTypeId = c.Long(nullable: false),
                        StartNumber = c.String(maxLength: 64),
                        EndNumber = c.String(maxLength: 64),
                        AvailabilityDate = c.DateTime(),
                        Prefix = c.String(),
                        ServingYear = c.DateTime(),
                        UsedOnFolioId = c.Long(),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedOn = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("dict.InvoiceType", t => t.InvoiceTypeId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dbo.Folio", t => t.UsedOnFolioId)
                .Index(t => t.UsedOnFolioId)
                .Index(t => t.InvoiceTypeId)
                .Index(t => t.ModifiedUserId)
                .Index(t => t.CreatedUserId);
            
            // The dictionary table lives in the dict schema and is the only table here without an
            // outward business foreign key; its only links are to users. Code and Name are
            // required, capped at 8 and 64 characters. AffectCashRegisterPriority is a non-null
            // single-precision float.
            CreateTable(
                "dict.InvoiceType",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Code = c.String(nullable: false, maxLength: 8),
                        ShortName = c.String(maxLength: 8),
                        Name = c.String(nullable: false, maxLength: 64),
                        ValidUntil = c.DateTime(),
                        AffectCashRegister = c.Boolean(nullable: false),
                        AffectCashRegisterPriority = c.Single(nullable: false),
                        IsFiscal = c.Boolean(nullable: false),
                        FiscalDocumentCode = c.String(maxLength: 10),
                        SequenceName = c.String(),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedOn = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .Index(t => t.ModifiedUserId)
                .Index(t => t.CreatedUserId);
            
            // Join table pairing an invoice type with a transaction code. Both keys are required.
            // No unique index is declared on the pair, so the schema allows the same pairing to be
            // stored more than once.
            CreateTable(
                "dict.InvoiceTypeTransactionCode",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        InvoiceTypeId = c.Long(nullable: false),
                        TransactionCodeId = c.Long(nullable: false),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedOn = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("dict.InvoiceType", t => t.InvoiceTypeId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dict.TransactionCode", t => t.TransactionCodeId)
                .Index(t => t.InvoiceTypeId)
                .Index(t => t.TransactionCodeId)
                .Index(t => t.ModifiedUserId)
                .Index(t => t.CreatedUserId);
            
            // The column is nullable so that existing transaction rows stay valid when the
            // migration runs; they simply start with no invoice.
            AddColumn("dbo.Transaction", "InvoiceId", c => c.Long());
            CreateIndex("dbo.Transaction", "InvoiceId");
            // Points at dbo.Invoice, which Up created above, so this statement must stay after
            // that CreateTable.
            AddForeignKey("dbo.Transaction", "InvoiceId", "dbo.Invoice", "Id");
        }
        
        /// <summary>
        /// Reverts Up completely, removing the data in all four tables and in
        /// Transaction.InvoiceId. Every foreign key is dropped first, so the later table drops do
        /// not fail on constraints that still reference them.
        /// </summary>
        public override void Down()
        {
            // This is the only foreign key that lives outside the new tables. It is dropped before
            // anything else so dbo.Invoice is no longer referenced from dbo.Transaction.
            DropForeignKey("dbo.Transaction", "InvoiceId", "dbo.Invoice");
            DropForeignKey("dbo.Invoice", "ModifiedUserId", "security.User");
            DropForeignKey("dbo.Invoice", "InvoiceTypeId", "dict.InvoiceType");
            DropForeignKey("dbo.Invoice", "InvoiceBlankId", "dbo.InvoiceBlank");
            DropForeignKey("dbo.InvoiceBlank", "UsedOnFolioId", "dbo.Folio");
            DropForeignKey("dbo.InvoiceBlank", "ModifiedUserId", "security.User");
            DropForeignKey("dbo.InvoiceBlank", "InvoiceTypeId", "dict.InvoiceType");
            DropForeignKey("dict.InvoiceTypeTransactionCode", "TransactionCodeId", "dict.TransactionCode");
            DropForeignKey("dict.InvoiceTypeTransactionCode", "ModifiedUserId", "security.User");
            DropForeignKey("dict.InvoiceTypeTransactionCode", "InvoiceTypeId", "dict.InvoiceType");
            DropForeignKey("dict.InvoiceTypeTransactionCode", "CreatedUserId", "security.User");
            DropForeignKey("dict.InvoiceType", "ModifiedUserId", "security.User");
            DropForeignKey("dict.InvoiceType", "CreatedUserId", "security.User");
            DropForeignKey("dbo.InvoiceBlank", "CreatedUserId", "security.User");
            DropForeignKey("dbo.Invoice", "FolioId", "dbo.Folio");
            DropForeignKey("dbo.Invoice", "CreatedUserId", "security.User");
            // Indexes are dropped after their foreign keys and before their columns and tables.
            // SQL Server refuses to drop a column that an index still covers.
            DropIndex("dict.InvoiceTypeTransactionCode", new[] { "CreatedUserId" });
            DropIndex("dict.InvoiceTypeTransactionCode", new[] { "ModifiedUserId" });
            DropIndex("dict.InvoiceTypeTransactionCode", new[] { "TransactionCodeId" });
            DropIndex("dict.InvoiceTypeTransactionCode", new[] { "InvoiceTypeId" });
            DropIndex("dict.InvoiceType", new[] { "CreatedUserId" });
            DropIndex("dict.InvoiceType", new[] { "ModifiedUserId" });
            DropIndex("dbo.InvoiceBlank", new[] { "CreatedUserId" });
            DropIndex("dbo.InvoiceBlank", new[] { "ModifiedUserId" });
            DropIndex("dbo.InvoiceBlank", new[] { "UsedOnFolioId" });
            DropIndex("dbo.InvoiceBlank", new[] { "InvoiceTypeId" });
            DropIndex("dbo.Invoice", new[] { "CreatedUserId" });
            DropIndex("dbo.Invoice", new[] { "ModifiedUserId" });
            DropIndex("dbo.Invoice", new[] { "FolioId" });
            DropIndex("dbo.Invoice", new[] { "InvoiceBlankId" });
            DropIndex("dbo.Invoice", new[] { "InvoiceTypeId" });
            DropIndex("dbo.Transaction", new[] { "InvoiceId" });
            // Runs only after the index on InvoiceId has been removed above. Otherwise the column
            // drop would be blocked.
            DropColumn("dbo.Transaction", "InvoiceId");
            // The link table and the other tables can be removed in this order because the foreign
            // keys that tied them together were all dropped above.
            DropTable("dict.InvoiceTypeTransactionCode");
            DropTable("dict.InvoiceType");
            DropTable("dbo.InvoiceBlank");
            // dbo.Invoice is dropped last; by this point nothing references it any more.
            DropTable("dbo.Invoice");
        }
    }
}
