namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class DocumentDataDepartmentCode : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DocumentDataDepartmentCode));
        
        string IMigrationMetadata.Id
        {
            get { return "201511052248298_DocumentData-DepartmentCode"; }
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
            AddColumn("dbo.DocumentData", "DepartmentCode", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.DocumentData", "DepartmentCode");
        }
    }
}
