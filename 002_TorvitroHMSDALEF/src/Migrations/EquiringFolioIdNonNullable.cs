namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class EquiringFolioIdNonNullable : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(EquiringFolioIdNonNullable));

        public override void Up()
        {
            DropIndex("dbo.CreditCardOperation", new[] { "FolioId" });
            AlterColumn("dbo.CreditCardOperation", "FolioId", c => c.Long(nullable: false));
            CreateIndex("dbo.CreditCardOperation", "FolioId");
        }
        
        public override void Down()
        {
            DropIndex("dbo.CreditCardOperation", new[] { "FolioId" });
            AlterColumn("dbo.CreditCardOperation", "FolioId", c => c.Long());
            CreateIndex("dbo.CreditCardOperation", "FolioId");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201609281745449_Equiring-FolioId-Non-Nullable"; }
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
