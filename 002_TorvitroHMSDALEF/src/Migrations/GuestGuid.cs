namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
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
