/*
 * Migration that adds a required NoPlace flag to dict.GuestClass, which Down removes again.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class GuestClassNoPlace : DbMigration
    {
        public override void Up()
        {
            // The column is non-nullable, so existing guest classes start with false.
            AddColumn("dict.GuestClass", "NoPlace", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dict.GuestClass", "NoPlace");
        }
    }
}
