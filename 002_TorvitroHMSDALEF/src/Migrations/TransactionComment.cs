/*
 * Adds a nullable Comment text column to dbo.Transaction in Up; Down drops it, discarding any
 * stored comments.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TransactionComment : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Transaction", "Comment", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Transaction", "Comment");
        }
    }
}
