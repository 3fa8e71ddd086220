namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class GuestGuid : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.GuestInfoBase", "Guid", c => c.Guid(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.GuestInfoBase", "Guid");
        }
    }
}
