namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TransactionFiscalOperation : DbMigration
    {
        public override void Up()
        {
            // Existing rows receive 0, and the foreign key below is checked against them, so each
            // needs a matching Transaction row.
            AddColumn("dbo.ExternalDeviceOperation", "TransactionId", c => c.Long(nullable: false));
            CreateIndex("dbo.ExternalDeviceOperation", "TransactionId");
            AddForeignKey("dbo.ExternalDeviceOperation", "TransactionId", "dbo.Transaction", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.ExternalDeviceOperation", "TransactionId", "dbo.Transaction");
            DropIndex("dbo.ExternalDeviceOperation", new[] { "TransactionId" });
            DropColumn("dbo.ExternalDeviceOperation", "TransactionId");
        }
    }
}
