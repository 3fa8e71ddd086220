/*
 * Links reservation key cards to an optional account: Up adds a nullable AccountId with an index
 * and a foreign key to dbo.Account, and Down removes them in reverse.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Resources;

    public sealed partial class ReservationKeyCardAccountAdd : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ReservationKeyCard", "AccountId", c => c.Long());
            CreateIndex("dbo.ReservationKeyCard", "AccountId");
            AddForeignKey("dbo.ReservationKeyCard", "AccountId", "dbo.Account", "Id");
        }
        
        public override void Down()
        {
            // The constraint goes before the index and the column, because a column cannot be
            // dropped while a foreign key uses it.
            DropForeignKey("dbo.ReservationKeyCard", "AccountId", "dbo.Account");
            DropIndex("dbo.ReservationKeyCard", new[] { "AccountId" });
            DropColumn("dbo.ReservationKeyCard", "AccountId");
        }
    }
}
