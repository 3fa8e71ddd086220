/*
 * Adds a nullable ExternalId string to Transaction, capped at 40 characters by the column; Down
 * drops it along with any stored values.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TransactionExternalId : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Transaction", "ExternalId", c => c.String(maxLength: 40));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Transaction", "ExternalId");
        }
    }
}
