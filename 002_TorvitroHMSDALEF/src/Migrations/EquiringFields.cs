namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class EquiringFields : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(EquiringFields));

        public override void Up()
        {
            AddColumn("dict.TransactionCode", "EquiringOperation", c => c.Int(nullable: false));
            AddColumn("dict.TransactionCode", "CustomProcessingInterface", c => c.String(maxLength: 50));
            AddColumn("dbo.CreditCardOperation", "FolioId", c => c.Long());
            CreateIndex("dbo.CreditCardOperation", "FolioId");
            AddForeignKey("dbo.CreditCardOperation", "FolioId", "dbo.Folio", "Id");
            Sql(@"
update dict.TransactionCode 
set EquiringOperation = 1
from dict.TransactionCode
where NeedCreditCardProcessing = 1
");
            
            DropColumn("dict.TransactionCode", "NeedCreditCardProcessing");
                }
        
        public override void Down()
        {
            AddColumn("dict.TransactionCode", "NeedCreditCardProcessing", c => c.Boolean(nullable: false, defaultValue: false));
            DropForeignKey("dbo.CreditCardOperation", "FolioId", "dbo.Folio");
            DropIndex("dbo.CreditCardOperation", new[] { "FolioId" });
            DropColumn("dbo.CreditCardOperation", "FolioId");
            DropColumn("dict.TransactionCode", "CustomProcessingInterface");
            DropColumn("dict.TransactionCode", "EquiringOperation");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201609281731055_Equiring-Fields"; }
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
