namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class InvoiceTypeTransactionNameTemplates : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(InvoiceTypeTransactionNameTemplates));
        
        string IMigrationMetadata.Id
        {
            get { return "201507021259096_InvoiceType-TransactionNameTemplates"; }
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
            AddColumn("dict.InvoiceType", "TransactionNameTemplates", c => c.String());
            AlterColumn("dict.InvoiceType", "NumberTemplate", c => c.String(maxLength: 64));
        }
        
        public override void Down()
        {
            AlterColumn("dict.InvoiceType", "NumberTemplate", c => c.String());
            DropColumn("dict.InvoiceType", "TransactionNameTemplates");
        }
    }
}
