/*
 * Entity Framework 6 migration that adds dates to dict.TransactionCodeTax rows. Up replaces three
 * single-column indexes with one unique index, TaxUnique, over TransactionCodeId, TaxSchemaId,
 * TaxDefinitionId and a new nullable ApplicableFrom. After that, the same id combination may
 * repeat only with a different applicable date. Down drops that index and the column and restores
 * the separate indexes.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class TransactionCodeTaxApplicableDate : DbMigration, global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        public override void Up()
        {
            DropIndex("dict.TransactionCodeTax", new[] { "TransactionCodeId" });
            DropIndex("dict.TransactionCodeTax", new[] { "TaxSchemaId" });
            DropIndex("dict.TransactionCodeTax", new[] { "TaxDefinitionId" });
            AddColumn("dict.TransactionCodeTax", "ApplicableFrom", c => c.DateTime());
            // Every existing row gets a null ApplicableFrom, and SQL Server treats nulls as equal
            // in a unique index. Creating the index therefore fails if existing rows already share
            // all three ids.
            CreateIndex("dict.TransactionCodeTax", new[] { "TransactionCodeId", "TaxSchemaId", "TaxDefinitionId", "ApplicableFrom" }, unique: true, name: "TaxUnique");
        }
        
        public override void Down()
        {
            // Dropped by name because it was created with an explicit name.
            DropIndex("dict.TransactionCodeTax", "TaxUnique");
            DropColumn("dict.TransactionCodeTax", "ApplicableFrom");
            CreateIndex("dict.TransactionCodeTax", "TaxDefinitionId");
            CreateIndex("dict.TransactionCodeTax", "TaxSchemaId");
            CreateIndex("dict.TransactionCodeTax", "TransactionCodeId");
        }

        string global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201810031614577_TransactionCodeTax-ApplicableDate"; }
        }
        
        string global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(TransactionCodeTaxApplicableDate));
    }
}
