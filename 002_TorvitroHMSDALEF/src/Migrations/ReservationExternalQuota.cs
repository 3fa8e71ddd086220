namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public partial class ReservationExternalQuota : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Reservation", "ChannelId", c => c.Long());
            CreateIndex("dbo.Reservation", "ChannelId");
            AddForeignKey("dbo.Reservation", "ChannelId", "ch.Channel", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Reservation", "ChannelId", "ch.Channel");
            DropIndex("dbo.Reservation", new[] { "ChannelId" });
            DropColumn("dbo.Reservation", "ChannelId");
        }
    }
}
