/*
 * Adds a free-text Notes column to dbo.Service on Up and drops it on Down.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ServicesNotes : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Service", "Notes", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Service", "Notes");
        }
    }
}
