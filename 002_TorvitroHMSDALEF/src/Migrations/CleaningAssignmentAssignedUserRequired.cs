/*
 * Makes CleaningAssignment.AssignedUserId mandatory on upgrade and optional again on downgrade,
 * rebuilding the column's index around each change.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class CleaningAssignmentAssignedUserRequired : DbMigration
    {
        public override void Up()
        {
            // The index is dropped first because SQL Server cannot alter a column an index depends
            // on. Up fails if any row still has a NULL AssignedUserId.
            DropIndex("dbo.CleaningAssignment", new[] { "AssignedUserId" });
            AlterColumn("dbo.CleaningAssignment", "AssignedUserId", c => c.Long(nullable: false));
            CreateIndex("dbo.CleaningAssignment", "AssignedUserId");
        }
        
        public override void Down()
        {
            DropIndex("dbo.CleaningAssignment", new[] { "AssignedUserId" });
            AlterColumn("dbo.CleaningAssignment", "AssignedUserId", c => c.Long());
            CreateIndex("dbo.CleaningAssignment", "AssignedUserId");
        }
    }
}
