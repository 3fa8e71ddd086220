/*
 * Adds a nullable SerializedTags text column to dbo.RepairRequest; Down drops it, discarding any
 * values stored in it.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class RepairTags : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.RepairRequest", "SerializedTags", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.RepairRequest", "SerializedTags");
        }
    }
}
