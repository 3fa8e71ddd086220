/*
 * Adds a nullable ExtensionNumber text column to dict.Room in Up and drops it, with its data, in
 * Down.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class RoomExtensionNumber : DbMigration
    {
        public override void Up()
        {
            AddColumn("dict.Room", "ExtensionNumber", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dict.Room", "ExtensionNumber");
        }
    }
}
