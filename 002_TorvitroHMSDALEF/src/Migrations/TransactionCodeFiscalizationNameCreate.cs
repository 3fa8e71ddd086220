namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    /// <summary>
    /// Новый атрибут "Наименование для фискализации" для кодов проводок
    /// </summary>
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class TransactionCodeFiscalizationNameCreate : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dict.TransactionCode", "FiscalizationName", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dict.TransactionCode", "FiscalizationName");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201705191136191_TransactionCode-FiscalizationName-Create"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly ResourceManager Resources = new ResourceManager(typeof(TransactionCodeFiscalizationNameCreate));
    }
}
