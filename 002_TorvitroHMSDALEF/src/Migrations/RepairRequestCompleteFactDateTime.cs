namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class RepairRequestCompleteFactDateTime : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.RepairRequest", "CompleteFactDateTime", c => c.DateTime());
        }
        
        public override void Down()
        {
            DropColumn("dbo.RepairRequest", "CompleteFactDateTime");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201707191433498_RepairRequest-CompleteFactDateTime"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly ResourceManager Resources = new ResourceManager(typeof(RepairRequestCompleteFactDateTime));
    }
}
