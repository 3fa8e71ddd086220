/*
 * Adds a nullable string column CardId with no length limit to dbo.ReservationKeyCard; Down drops
 * it along with its values.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ReservationKeyCard_AddCardId : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ReservationKeyCard", "CardId", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.ReservationKeyCard", "CardId");
        }
    }
}
