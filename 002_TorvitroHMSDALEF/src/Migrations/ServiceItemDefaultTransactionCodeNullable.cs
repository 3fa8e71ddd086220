/*
 * Makes dict.ServiceItem.TransactionCodeId optional on Up and required again on Down.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ServiceItemDefaultTransactionCodeNullable : DbMigration
    {
        public override void Up()
        {
            // The index is dropped before AlterColumn and rebuilt after it, because SQL Server
            // rejects altering a column that an index depends on.
            DropIndex("dict.ServiceItem", new[] { "TransactionCodeId" });
            AlterColumn("dict.ServiceItem", "TransactionCodeId", c => c.Long());
            CreateIndex("dict.ServiceItem", "TransactionCodeId");
        }
        
        public override void Down()
        {
            DropIndex("dict.ServiceItem", new[] { "TransactionCodeId" });
            // Fails if any row holds a null TransactionCodeId.
            AlterColumn("dict.ServiceItem", "TransactionCodeId", c => c.Long(nullable: false));
            CreateIndex("dict.ServiceItem", "TransactionCodeId");
        }
    }
}
