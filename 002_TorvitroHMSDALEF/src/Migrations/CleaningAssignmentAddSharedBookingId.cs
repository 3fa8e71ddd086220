namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class CleaningAssignmentAddSharedBookingId : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CleaningAssignmentAddSharedBookingId));

        public override void Up()
        {
            AddColumn("dbo.CleaningAssignment", "SharedBookingId", c => c.Long());
            CreateIndex("dbo.CleaningAssignment", "SharedBookingId");
            AddForeignKey("dbo.CleaningAssignment", "SharedBookingId", "dbo.SharedBooking", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.CleaningAssignment", "SharedBookingId", "dbo.SharedBooking");
            DropIndex("dbo.CleaningAssignment", new[] { "SharedBookingId" });
            DropColumn("dbo.CleaningAssignment", "SharedBookingId");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201608011429274_CleaningAssignment-AddSharedBookingId"; }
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
