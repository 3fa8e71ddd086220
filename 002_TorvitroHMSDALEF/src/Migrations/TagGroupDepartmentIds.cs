namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class TagGroupDepartmentIds : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TagGroupDepartmentIds));
        
        string IMigrationMetadata.Id
        {
            get { return "201611251223449_TagGroup-DepartmentIds"; }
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
            AddColumn("dict.TagGroup", "DepartmentIds", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dict.TagGroup", "DepartmentIds");
        }
    }
}
