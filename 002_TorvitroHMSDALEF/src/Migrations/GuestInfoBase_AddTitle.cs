/*
 * Adds a string Title column to dbo.GuestInfoBase; Down drops it, which discards any titles stored
 * since Up ran.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class GuestInfoBase_AddTitle : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.GuestInfoBase", "Title", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.GuestInfoBase", "Title");
        }
    }
}
