namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class CleaningDropDependsOnArea : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            DropColumn("dbo.CleaningTypeConsumableMaterial", "DependsOnArea");
        }
        
        public override void Down()
        {
            AddColumn("dbo.CleaningTypeConsumableMaterial", "DependsOnArea", c => c.Boolean(nullable: false));
        }

        readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(CleaningDropDependsOnArea));

        string IMigrationMetadata.Id
        {
            get { return "201601201343206_Cleaning-DropDependsOnArea"; }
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
