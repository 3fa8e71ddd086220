/*
 * Indexes folio names, folio generic numbers and reservation loyalty card numbers, first capping
 * the two string columns, since unbounded strings cannot be index keys in SQL Server.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddSearchIndex : DbMigration
    {
        public override void Up()
        { 
            // Overlong names are shortened first, so that narrowing the column to 256 characters
            // does not meet longer data.
            Sql("update Folio set [Name] = substring([Name],0,255) where len([Name])>255");

            AlterColumn("dbo.Folio", "Name", c => c.String(maxLength: 256));
            AlterColumn("dbo.Reservation", "LoyaltyCardNo", c => c.String(maxLength: 64));
            CreateIndex("dbo.Folio", "Name");
            CreateIndex("dbo.Folio", "GenericNo");
            CreateIndex("dbo.Reservation", "LoyaltyCardNo");
        }
        
        public override void Down()
        {
            // The indexes are dropped before the columns are widened back to unbounded strings.
            DropIndex("dbo.Reservation", new[] { "LoyaltyCardNo" });
            DropIndex("dbo.Folio", new[] { "GenericNo" });
            DropIndex("dbo.Folio", new[] { "Name" });
            AlterColumn("dbo.Reservation", "LoyaltyCardNo", c => c.String());
            AlterColumn("dbo.Folio", "Name", c => c.String());
        }
    }
}
