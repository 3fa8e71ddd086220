namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class TransactionTaxDefinition : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TransactionTaxDefinition));

        string IMigrationMetadata.Id
        {
            get { return "201811020853501_Transaction-TaxDefinition"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        public override void Up()
        {
            DropForeignKey("dbo.Transaction", "IncludedTaxTransactionDefinitionId", "dict.TaxTransactionDefinition");
            Sql(@"
update
    t
set
    t.IncludedTaxTransactionDefinitionId = ttd.TaxDefinitionId
from
    [Transaction] t
inner join 
    [dict].[TaxTransactionDefinition] ttd on t.IncludedTaxTransactionDefinitionId = ttd.Id
where
    t.IncludedTaxTransactionDefinitionId <> ttd.TaxDefinitionId
");
            AddForeignKey("dbo.Transaction", "IncludedTaxTransactionDefinitionId", "dict.TaxDefinition", "Id");
        }
        
        public override void Down()
        {
        }
    }
}
