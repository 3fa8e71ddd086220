/*
 * Creates dbo.AutoComponentGSTRules, adds two money columns to dbo.BillOfSupplyDetails and an
 * approval status to dbo.ReturnableDetails; Down undoes these steps in reverse order.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class NewDevelopmentMigration_10th_June : DbMigration
    {
        public override void Up()
        {
            // ActionName, GSTType and Level are required, while Condition and ItemCategory may be
            // null. No index or key is declared beyond the identity primary key.
            CreateTable(
                "dbo.AutoComponentGSTRules",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        ActionName = c.String(nullable: false, maxLength: 71),
                        Level = c.Int(nullable: false),
                        Condition = c.String(maxLength: 71),
                        ItemCategory = c.String(maxLength: 61),
                        GSTType = c.String(nullable: false, maxLength: 8000),
                        Deleted = c.Boolean(nullable: false),
                        RActive = c.Boolean(nullable: false),
                        CreatedOn = c.DateTime(nullable: false),
                        ClientID = c.Long(nullable: false),
                        InstitutionID = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            // The new columns are nullable, so existing BillOfSupplyDetails rows simply get null
            // IGST and UTGST and need no default.
            AddColumn("dbo.BillOfSupplyDetails", "IGST", c => c.Decimal(precision: 18, scale: 2, storeType: "money"));
            AddColumn("dbo.BillOfSupplyDetails", "UTGST", c => c.Decimal(precision: 18, scale: 2, storeType: "money"));
            // ApprovalStatus holds at most 10 characters, and existing rows start as null.
            AddColumn("dbo.ReturnableDetails", "ApprovalStatus", c => c.String(maxLength: 10));
        }
        
        public override void Down()
        {
            // Columns are removed before the table, the reverse of Up, and their values are lost.
            DropColumn("dbo.ReturnableDetails", "ApprovalStatus");
            DropColumn("dbo.BillOfSupplyDetails", "UTGST");
            DropColumn("dbo.BillOfSupplyDetails", "IGST");
            DropTable("dbo.AutoComponentGSTRules");
        }
    }
}
