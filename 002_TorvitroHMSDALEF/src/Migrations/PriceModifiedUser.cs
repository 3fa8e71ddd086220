namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class PriceModifiedUser : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ReservationTimeline", "PriceModifiedUserId", c => c.Long());
            AddColumn("dbo.ReservationTimeline", "PriceModifiedDate", c => c.DateTime());
            CreateIndex("dbo.ReservationTimeline", "PriceModifiedUserId");
            AddForeignKey("dbo.ReservationTimeline", "PriceModifiedUserId", "security.User", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.ReservationTimeline", "PriceModifiedUserId", "security.User");
            DropIndex("dbo.ReservationTimeline", new[] { "PriceModifiedUserId" });
            DropColumn("dbo.ReservationTimeline", "PriceModifiedDate");
            DropColumn("dbo.ReservationTimeline", "PriceModifiedUserId");
        }
    }
}
