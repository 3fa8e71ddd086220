/*
 * Creates the dbo.CreditCardOperation table, in which each row ties a card payment to a
 * transaction, a card type and optional creating and modifying users. Up declares the columns, the
 * primary key, four foreign keys and one index per foreign-key column. Down undoes these in order:
 * first the foreign keys, then the indexes, then the table itself.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CreditCardOperations : DbMigration
    {
        public override void Up()
        {
            // Id is an identity bigint, and CreditCardTypeId and TransactionId are required, while
            // both user ids, ClientId and ClientLongId are nullable, so those links are optional.
            // Amount keeps 18 digits with 2 after the point, such as 1234.50, and RowVersion is a
            // rowversion the server changes on every write.
            CreateTable(
                "dbo.CreditCardOperation",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        CreditCardTypeId = c.Int(nullable: false),
                        TransactionId = c.Int(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifiedUserId = c.Long(),
                        CardNumber = c.String(),
                        Currency = c.String(),
                        Amount = c.Decimal(nullable: false, precision: 18, scale: 2),
                        ExpirationDate = c.String(),
                        ApprovalCode = c.String(),
                        TransactionScreenSn = c.String(),
                        Description = c.String(),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDateTime = c.DateTime(nullable: false),
                        ModifiedDateTime = c.DateTime(nullable: false),
                        ClientId = c.Long(),
                        ClientLongId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("dict.CreditCardType", t => t.CreditCardTypeId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dbo.Transaction", t => t.TransactionId)
                .Index(t => t.TransactionId)
                .Index(t => t.CreditCardTypeId)
                .Index(t => t.ModifiedUserId)
                .Index(t => t.CreatedUserId);
            
        }
        
        /// <summary>
        /// Each DropForeignKey names the dependent table, its column and the principal table,
        /// matching the keys created in Up.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.CreditCardOperation", "TransactionId", "dbo.Transaction");
            DropForeignKey("dbo.CreditCardOperation", "ModifiedUserId", "security.User");
            DropForeignKey("dbo.CreditCardOperation", "CreditCardTypeId", "dict.CreditCardType");
            DropForeignKey("dbo.CreditCardOperation", "CreatedUserId", "security.User");
            // Each index is identified by its column array, one index per foreign-key column.
            DropIndex("dbo.CreditCardOperation", new[] { "CreatedUserId" });
            DropIndex("dbo.CreditCardOperation", new[] { "ModifiedUserId" });
            DropIndex("dbo.CreditCardOperation", new[] { "CreditCardTypeId" });
            DropIndex("dbo.CreditCardOperation", new[] { "TransactionId" });
            DropTable("dbo.CreditCardOperation");
        }
    }
}
