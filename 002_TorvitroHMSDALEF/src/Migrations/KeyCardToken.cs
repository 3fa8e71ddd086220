/*
 * Adds an optional text Token column to reservation key cards, which ReservationKeyCardTokenIndex
 * later narrows and indexes; Down drops it.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Resources;

    public sealed partial class KeyCardToken : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ReservationKeyCard", "Token", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.ReservationKeyCard", "Token");
        }
    }
}
