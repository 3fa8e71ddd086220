namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class UpdateGuestGuid : DbMigration
    {
        public override void Up()
        {
            Sql("update GuestInfoBase set [Guid] = NEWID() where [Guid] = '00000000-0000-0000-0000-000000000000'");
        }
        
        public override void Down()
        {
        }
    }
}
