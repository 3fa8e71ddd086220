/*
 * Narrows the key card Token to 36 non-Unicode characters and indexes it; Down reverses both steps
 * in the opposite order.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Resources;

    public sealed partial class ReservationKeyCardTokenIndex : DbMigration
    {
        public override void Up()
        {
            // This must run before CreateIndex, because SQL Server cannot index a max-length
            // column. It fails if any stored token is longer than 36 characters.
            AlterColumn("dbo.ReservationKeyCard", "Token", c => c.String(maxLength: 36, unicode: false));
            CreateIndex("dbo.ReservationKeyCard", "Token");
        }
        
        public override void Down()
        {
            DropIndex("dbo.ReservationKeyCard", new[] { "Token" });
            AlterColumn("dbo.ReservationKeyCard", "Token", c => c.String());
        }
    }
}
