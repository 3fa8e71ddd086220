namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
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
