namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class CleaningAssignmentsRemoveRedundantField : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CleaningAssignmentsRemoveRedundantField));
        
        string IMigrationMetadata.Id
        {
            get { return "201507091020197_CleaningAssignments-RemoveRedundantField"; }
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
            DropForeignKey("dbo.CleaningAssignment", "UserProfile_Id", "dbo.UserProfile");
            DropIndex("dbo.CleaningAssignment", new[] { "UserProfile_Id" });
            DropColumn("dbo.CleaningAssignment", "UserProfile_Id");
        }
        
        public override void Down()
        {
            AddColumn("dbo.CleaningAssignment", "UserProfile_Id", c => c.Long());
            CreateIndex("dbo.CleaningAssignment", "UserProfile_Id");
            AddForeignKey("dbo.CleaningAssignment", "UserProfile_Id", "dbo.UserProfile", "Id");
        }
    }
}
