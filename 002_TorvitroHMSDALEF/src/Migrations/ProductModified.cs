/*
 * Adds dbo.Commodities and reworks dbo.Products: it adds code, naming and brand columns, bounds
 * Description and drops five columns. Down brings the dropped columns back empty and removes the
 * added ones, so values held in dropped columns are not recovered.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ProductModified : DbMigration
    {
        public override void Up()
        {
            // Commodities shares the tenant, audit and flag columns of Products, but its MRP is
            // money rather than double, and Code, COTIN, NDCCode, Name and Description have length
            // limits.
            CreateTable(
                "dbo.Commodities",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        Code = c.String(maxLength: 64),
                        COTIN = c.String(maxLength: 64),
                        Description = c.String(maxLength: 2000),
                        NDCCode = c.String(maxLength: 10),
                        Name = c.String(maxLength: 255),
                        ProductType = c.String(),
                        MRP = c.Decimal(precision: 18, scale: 2, storeType: "money"),
                        Qty = c.Int(nullable: false),
                        Unit = c.String(),
                        RCBINBarcode = c.String(),
                        ClientID = c.Long(nullable: false),
                        InstitutionID = c.Long(nullable: false),
                        GenricName = c.String(),
                        No = c.Long(),
                        BrandName = c.String(),
                        ManufacturerCode = c.Long(),
                        IsRepackaged = c.Boolean(nullable: false),
                        CreatedBy = c.DateTime(nullable: false),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedBy = c.DateTime(),
                        ModifiedOn = c.DateTime(),
                        RActive = c.Boolean(nullable: false),
                        CreatedByUserID = c.Long(nullable: false),
                        ModifiedByUserID = c.Long(),
                        OrgID = c.Long(nullable: false),
                        BranchID = c.Long(nullable: false),
                        Deleted = c.Boolean(nullable: false),
                        IsSystemLocked = c.Boolean(nullable: false),
                        SyncVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                    })
                .PrimaryKey(t => t.ID);
            
            // These nullable additions leave existing rows null.
            AddColumn("dbo.Products", "ProductType", c => c.String());
            AddColumn("dbo.Products", "GenricName", c => c.String());
            AddColumn("dbo.Products", "No", c => c.Long());
            // The bounded strings are Code and COTIN at 64, NDCCode at 10 and Name at 255
            // characters.
            AddColumn("dbo.Products", "Code", c => c.String(maxLength: 64));
            AddColumn("dbo.Products", "COTIN", c => c.String(maxLength: 64));
            AddColumn("dbo.Products", "NDCCode", c => c.String(maxLength: 10));
            AddColumn("dbo.Products", "Name", c => c.String(maxLength: 255));
            // Description shrinks from unbounded to 2000 characters, and the alter fails on the
            // server if any existing value is longer.
            AlterColumn("dbo.Products", "Description", c => c.String(maxLength: 2000));
            AddColumn("dbo.Products", "BrandName", c => c.String());
            AddColumn("dbo.Products", "ManufacturerCode", c => c.Long());
            // The column is required and has no default, so EF's SQL Server generator gives each
            // existing row false.
            AddColumn("dbo.Products", "IsRepackaged", c => c.Boolean(nullable: false));
            // Dropping these columns discards their data, and Down cannot bring it back.
            DropColumn("dbo.Products", "HSNCode");
            DropColumn("dbo.Products", "NDCItemCode");
            DropColumn("dbo.Products", "IsHORC");
            DropColumn("dbo.Products", "PackUnit");
            DropColumn("dbo.Products", "PackType");
        }
        
        public override void Down()
        {
            // The restored columns come back empty: null for the strings, and false for IsHORC on
            // each existing row.
            AddColumn("dbo.Products", "PackType", c => c.String());
            AddColumn("dbo.Products", "PackUnit", c => c.String());
            AddColumn("dbo.Products", "IsHORC", c => c.Boolean(nullable: false));
            AddColumn("dbo.Products", "NDCItemCode", c => c.String());
            AddColumn("dbo.Products", "HSNCode", c => c.String());
            // Widening Description back to unbounded cannot fail on existing data.
            AlterColumn("dbo.Products", "Description", c => c.String());
            DropColumn("dbo.Products", "IsRepackaged");
            DropColumn("dbo.Products", "ManufacturerCode");
            DropColumn("dbo.Products", "BrandName");
            DropColumn("dbo.Products", "Name");
            DropColumn("dbo.Products", "NDCCode");
            DropColumn("dbo.Products", "COTIN");
            DropColumn("dbo.Products", "Code");
            DropColumn("dbo.Products", "No");
            DropColumn("dbo.Products", "GenricName");
            DropColumn("dbo.Products", "ProductType");
            // The table goes last, after the changes to Products are undone, and all its rows are
            // lost.
            DropTable("dbo.Commodities");
        }
    }
}
