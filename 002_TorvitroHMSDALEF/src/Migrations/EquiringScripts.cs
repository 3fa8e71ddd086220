namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class EquiringScripts : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(EquiringScripts));

        public override void Up()
        {
            Sql(@"
update CreditCardOperation  
set FolioId = fp.FolioId
from [Transaction] t, FolioPocket fp
where TransactionId = t.Id and t.FolioPocketId = fp.Id
");
            Sql(@"
update dict.TransactionCode
set CustomProcessingInterface = kvs.Value
from KeyValueStorage kvs
where [Key] = 'PaymentProc.Mapping.'+Code
");
        }

        public override void Down()
        {
        }

        string IMigrationMetadata.Id
        {
            get { return "201609281738356_Equiring-Scripts"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
