namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AutoGroupTransactionsTypeCreate : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AutoGroupTransactionsTypeCreate));
        
        string IMigrationMetadata.Id
        {
            get { return "201702131512453_AutoGroupTransactionsType-Create"; }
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
            AddColumn("dict.InvoiceType", "AutoGroupTransactionsType", c => c.Int(nullable: false));
            Sql("update dict.InvoiceType set AutoGroupTransactionsType = 3 where AutoGroupTransactions = 1");
            
            DropColumn("dict.InvoiceType", "AutoGroupTransactions");
        }
        
        public override void Down()
        {
            AddColumn("dict.InvoiceType", "AutoGroupTransactions", c => c.Boolean(nullable: false));
            
            DropColumn("dict.InvoiceType", "AutoGroupTransactionsType");
        }
    }
}
