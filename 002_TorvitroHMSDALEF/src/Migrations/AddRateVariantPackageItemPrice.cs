/*
 * Creates the dict.RateVariantPackageItemPrice table, where each row holds an amount tied to a
 * rate variant, a package item and a currency, plus audit columns. Up builds the table, primary
 * key, foreign keys and per-column indexes in one chained call. Down undoes this in reverse:
 * constraints first, then indexes, then the table.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddRateVariantPackageItemPrice : DbMigration
    {
        public override void Up()
        {
            // Amount keeps two decimal places within 18 digits, so at most 16 digits before the
            // point. RowVersion is a server-maintained rowversion that changes on every write. The
            // creation and modification dates are required, but the user ids that point to
            // security.User may be null. Each foreign-key column also gets its own index.
            CreateTable(
                "dict.RateVariantPackageItemPrice",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        RateVariantId = c.Long(nullable: false),
                        PackageItemId = c.Long(nullable: false),
                        CurrencyId = c.Long(nullable: false),
                        Amount = c.Decimal(nullable: false, precision: 18, scale: 2),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreateDate = c.DateTime(nullable: false),
                        ModifiedDate = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("dict.Currency", t => t.CurrencyId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dict.PackageItem", t => t.PackageItemId)
                .ForeignKey("dict.RateVariant", t => t.RateVariantId)
                .Index(t => t.RateVariantId)
                .Index(t => t.PackageItemId)
                .Index(t => t.CurrencyId)
                .Index(t => t.ModifiedUserId)
                .Index(t => t.CreatedUserId);
            
        }
        
        public override void Down()
        {
            // Both user keys target security.User, so each constraint is identified by its
            // dependent column as well as by the principal table.
            DropForeignKey("dict.RateVariantPackageItemPrice", "RateVariantId", "dict.RateVariant");
            DropForeignKey("dict.RateVariantPackageItemPrice", "PackageItemId", "dict.PackageItem");
            DropForeignKey("dict.RateVariantPackageItemPrice", "ModifiedUserId", "security.User");
            DropForeignKey("dict.RateVariantPackageItemPrice", "CurrencyId", "dict.Currency");
            DropForeignKey("dict.RateVariantPackageItemPrice", "CreatedUserId", "security.User");
            // The indexes are removed only after the foreign keys on the same columns are gone.
            DropIndex("dict.RateVariantPackageItemPrice", new[] { "CreatedUserId" });
            DropIndex("dict.RateVariantPackageItemPrice", new[] { "ModifiedUserId" });
            DropIndex("dict.RateVariantPackageItemPrice", new[] { "CurrencyId" });
            DropIndex("dict.RateVariantPackageItemPrice", new[] { "PackageItemId" });
            DropIndex("dict.RateVariantPackageItemPrice", new[] { "RateVariantId" });
            // Dropping the table discards every stored price row.
            DropTable("dict.RateVariantPackageItemPrice");
        }
    }
}
