/*
 * Adds an indexed CodeValue column to CustomFieldValue, caps ReservationKeyCard.CardId at 64
 * characters and indexes it, and indexes GenericNo on company and guest profiles; Down reverses
 * the steps in opposite order.
 */
using System;
using System.Data.Entity.Migrations;
    
namespace Torvitro.HMS.DAL.EF.Migrations
{
    public partial class CustomFieldValue_Code : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.CustomFieldValue", "CodeValue", c => c.String(maxLength: 48));
            // CardId is bounded before its index is created because SQL Server cannot use an
            // nvarchar(max) column as an index key, which is also why Down drops the index before
            // unbounding it.
            AlterColumn("dbo.ReservationKeyCard", "CardId", c => c.String(maxLength: 64));
            CreateIndex("dbo.ReservationKeyCard", "CardId");
            CreateIndex("dbo.CustomFieldValue", "CodeValue");
            CreateIndex("dbo.CompanyProfile", "GenericNo");
            CreateIndex("dbo.GuestProfile", "GenericNo");
        }
        
        public override void Down()
        {
            DropIndex("dbo.GuestProfile", new[] { "GenericNo" });
            DropIndex("dbo.CompanyProfile", new[] { "GenericNo" });
            DropIndex("dbo.CustomFieldValue", new[] { "CodeValue" });
            DropIndex("dbo.ReservationKeyCard", new[] { "CardId" });
            AlterColumn("dbo.ReservationKeyCard", "CardId", c => c.String());
            DropColumn("dbo.CustomFieldValue", "CodeValue");
        }
    }
}
