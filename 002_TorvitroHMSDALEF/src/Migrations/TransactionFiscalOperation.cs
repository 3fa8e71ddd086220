/*
 * Links dbo.ExternalDeviceOperation rows to dbo.Transaction through an optional indexed foreign
 * key.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TransactionFiscalOperation : DbMigration
    {
        public override void Up()
        {
            // Nullable, so existing rows get no transaction.
            AddColumn("dbo.ExternalDeviceOperation", "TransactionId", c => c.Long());
            // Builds the index before the constraint so that joins on TransactionId can use it.
            CreateIndex("dbo.ExternalDeviceOperation", "TransactionId");
            AddForeignKey("dbo.ExternalDeviceOperation", "TransactionId", "dbo.Transaction", "Id");
        }
        
        public override void Down()
        {
            // Down drops the constraint first, then the index, and then the column they depend on.
            DropForeignKey("dbo.ExternalDeviceOperation", "TransactionId", "dbo.Transaction");
            DropIndex("dbo.ExternalDeviceOperation", new[] { "TransactionId" });
            DropColumn("dbo.ExternalDeviceOperation", "TransactionId");
        }
    }
}
