/*
 * Replaces the separate dict.Formula table with a Formula text column stored directly on
 * dict.TaxTransactionDefinition, and fills that column according to PostingType. Up adds and fills
 * the new column first. It then removes the keys, indexes and columns that point at dict.Formula
 * before dropping that table. Down reverses the order and rebuilds the table before anything that
 * refers to it.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class FormulasRefactoring : DbMigration
    {
        public override void Up()
        {
            AddColumn("dict.TaxTransactionDefinition", "Formula", c => c.String(nullable: false));
            // The two updates fill Formula only for PostingType 0 and 1; rows with any other
            // PostingType are left as the column was added. For an Amount of 100 this formula
            // gives 18.
            Sql("update dict.TaxTransactionDefinition set Formula='Amount*0.18' where PostingType=0");
            // For an Amount of 118 this gives 118 - 100 = 18.
            Sql("update dict.TaxTransactionDefinition set Formula='Amount-Amount/1.18' where PostingType=1");
            // Foreign keys go first, since dict.Formula cannot be dropped while
            // TaxTransactionDefinition.FormulaId still references it.
            DropForeignKey("dict.Formula", "CreatedUserId", "security.User");
            DropForeignKey("dict.Formula", "ModifiedUserId", "security.User");
            DropForeignKey("dict.Formula", "PropertyId", "dict.Property");
            DropForeignKey("dict.TaxTransactionDefinition", "FormulaId", "dict.Formula");
            DropIndex("dict.TaxTransactionDefinition", new[] { "FormulaId" });
            DropIndex("dict.Formula", new[] { "PropertyId" });
            DropIndex("dict.Formula", new[] { "CreatedUserId" });
            DropIndex("dict.Formula", new[] { "ModifiedUserId" });
            DropColumn("dict.TaxTransactionDefinition", "FormulaMetadataInstanceXml");
            DropColumn("dict.TaxTransactionDefinition", "FormulaId");
            // Dropped last. This migration keeps no copy of its rows, or of the FormulaId and
            // metadata XML values removed above.
            DropTable("dict.Formula");
        }
        
        /// <summary>
        /// Restores the schema that Up removed but none of the data: dict.Formula comes back empty
        /// and the Formula text column is dropped.
        /// </summary>
        public override void Down()
        {
            // The table must exist before the indexes and foreign keys below refer to it.
            CreateTable(
                "dict.Formula",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Xml = c.String(nullable: false, storeType: "xml"),
                        FormulaType = c.String(nullable: false, maxLength: 8),
                        PropertyId = c.Long(nullable: false),
                        ResultType = c.String(maxLength: 8),
                        FormulaString = c.String(nullable: false, maxLength: 255),
                        Description = c.DateTime(),
                        Active = c.Boolean(nullable: false),
                        Weight = c.Single(nullable: false),
                        Custom = c.Boolean(nullable: false),
                        SystemType = c.String(maxLength: 10),
                        OwnerType = c.String(),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDateTime = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifiedDateTime = c.DateTime(nullable: false),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            AddColumn("dict.TaxTransactionDefinition", "FormulaId", c => c.Long(nullable: false));
            AddColumn("dict.TaxTransactionDefinition", "FormulaMetadataInstanceXml", c => c.String(nullable: false, storeType: "xml"));
            DropColumn("dict.TaxTransactionDefinition", "Formula");
            CreateIndex("dict.Formula", "ModifiedUserId");
            CreateIndex("dict.Formula", "CreatedUserId");
            CreateIndex("dict.Formula", "PropertyId");
            CreateIndex("dict.TaxTransactionDefinition", "FormulaId");
            // Constraints are added last, once both the referenced table and the indexed columns
            // exist.
            AddForeignKey("dict.TaxTransactionDefinition", "FormulaId", "dict.Formula", "Id");
            AddForeignKey("dict.Formula", "PropertyId", "dict.Property", "Id");
            AddForeignKey("dict.Formula", "ModifiedUserId", "security.User", "Id");
            AddForeignKey("dict.Formula", "CreatedUserId", "security.User", "Id");
        }
    }
}
