namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class CleaningAddMultiplier : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.CleaningTypeConsumableMaterial", "SpendingAmountMultiplier", c => c.Int(nullable: false));
            Sql("update dbo.CleaningTypeConsumableMaterial set [SpendingAmountMultiplier]=[DependsOnArea]");
        }
        
        public override void Down()
        {
            DropColumn("dbo.CleaningTypeConsumableMaterial", "SpendingAmountMultiplier");
        }

        readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(CleaningAddMultiplier));

        string IMigrationMetadata.Id
        {
            get { return "201601201031373_Cleaning-AddMultiplier"; }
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
