/*
 * Creates the first two tables, dbo.Manufacturers and dbo.Products, on Up and drops both on Down.
 * Both tables share the same bookkeeping columns: tenant and organisation ids, audit users and
 * times, and the RActive, Deleted and IsSystemLocked flags. No foreign keys or indexes are
 * declared, so the database does not enforce Products.ManufacturerID, CategoryID or the other id
 * columns. Later migrations such as ProductModified reshape Products one column at a time.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Initial : DbMigration
    {
        /// <summary>
        /// Neither table references the other through a key, so the order of creation here is free.
        /// </summary>
        public override void Up()
        {
            // ID is an identity column filled by the server. String columns given no maxLength
            // become unbounded nvarchar(max) on SQL Server, so Name and Code have no length limit.
            // Every non-nullable column must be supplied on each insert.
            CreateTable(
                "dbo.Manufacturers",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        Name = c.String(),
                        CreatedBy = c.DateTime(nullable: false),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedBy = c.DateTime(),
                        ModifiedOn = c.DateTime(),
                        RActive = c.Boolean(nullable: false),
                        CreatedByUserID = c.Long(nullable: false),
                        ModifiedByUserID = c.Long(),
                        ClientID = c.Long(nullable: false),
                        InstitutionID = c.Long(nullable: false),
                        Code = c.String(),
                        OrgID = c.Long(nullable: false),
                        BranchID = c.Long(nullable: false),
                        Deleted = c.Boolean(nullable: false),
                        IsSystemLocked = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            // Decimal columns with storeType money are stored as the server's money type.
            // SyncVersion is a rowversion the server rewrites on each update, which EF can use as
            // a concurrency token. MRP is a non-nullable double, and ControlledGrade is the only
            // bounded string, capped at 4000 characters.
            CreateTable(
                "dbo.Products",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        Name = c.String(),
                        Description = c.String(),
                        CreatedBy = c.DateTime(nullable: false),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedBy = c.DateTime(),
                        ModifiedOn = c.DateTime(),
                        RActive = c.Boolean(nullable: false),
                        CreatedByUserID = c.Long(nullable: false),
                        ModifiedByUserID = c.Long(),
                        ClientID = c.Long(nullable: false),
                        InstitutionID = c.Long(nullable: false),
                        Code = c.String(),
                        HSNCode = c.String(),
                        ManufacturerID = c.Long(nullable: false),
                        CategoryID = c.Long(nullable: false),
                        SalesTaxID = c.Long(),
                        ReorderLevel = c.Decimal(precision: 18, scale: 2, storeType: "money"),
                        IsControlled = c.Boolean(nullable: false),
                        ControlledGrade = c.String(maxLength: 4000),
                        OrgID = c.Long(nullable: false),
                        BranchID = c.Long(nullable: false),
                        Deleted = c.Boolean(nullable: false),
                        IsSystemLocked = c.Boolean(nullable: false),
                        Qty = c.Int(nullable: false),
                        Unit = c.String(),
                        RedirectID = c.Long(),
                        InterChangeableYN = c.Boolean(nullable: false),
                        ExpireReturnIntentTimeInHour = c.Decimal(precision: 18, scale: 2, storeType: "money"),
                        WeightPerUnit = c.Decimal(precision: 18, scale: 2, storeType: "money"),
                        WeightUnit = c.String(),
                        RCBINBarcode = c.String(),
                        NDCItemCode = c.String(),
                        SyncVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        AddSchedule = c.Boolean(nullable: false),
                        SelectSchedule = c.String(),
                        IsNew = c.Boolean(nullable: false),
                        IsRepackaged = c.Boolean(nullable: false),
                        IsHORC = c.Boolean(nullable: false),
                        MedicalQuantityCodeID = c.Long(nullable: false),
                        RetailQuantityCodeID = c.Long(nullable: false),
                        IngredientID = c.Long(nullable: false),
                        PelletDiameter = c.Decimal(precision: 18, scale: 2, storeType: "money"),
                        PelletLength = c.Decimal(precision: 18, scale: 2, storeType: "money"),
                        PelletSize = c.Decimal(precision: 18, scale: 2, storeType: "money"),
                        PelletImprintCode = c.String(),
                        Strength = c.String(),
                        DosageForm = c.String(),
                        Composition = c.String(),
                        MRP = c.Double(nullable: false),
                        PackUnit = c.String(),
                        PackType = c.String(),
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        /// <summary>
        /// Reverses Up by dropping both tables together with all their rows, so nothing is kept.
        /// </summary>
        public override void Down()
        {
            // Products goes first, the reverse of creation order; because no key joins the two
            // tables, either order would succeed.
            DropTable("dbo.Products");
            DropTable("dbo.Manufacturers");
        }
    }
}
