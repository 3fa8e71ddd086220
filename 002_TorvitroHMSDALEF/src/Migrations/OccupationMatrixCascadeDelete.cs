/*
 * Rebuilds the OccupationMatrix.SharedTimelineId foreign key with cascade delete, so removing a
 * SharedTimeline removes its OccupationMatrix rows; Down rebuilds the key without cascading.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class OccupationMatrixCascadeDelete : DbMigration
    {
        public override void Up()
        {
            // The existing key must be dropped before it can be re-added with a different delete
            // rule.
            DropForeignKey("dbo.OccupationMatrix", "SharedTimelineId", "dbo.SharedTimeline");
            AddForeignKey("dbo.OccupationMatrix", "SharedTimelineId", "dbo.SharedTimeline", "Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.OccupationMatrix", "SharedTimelineId", "dbo.SharedTimeline");
            AddForeignKey("dbo.OccupationMatrix", "SharedTimelineId", "dbo.SharedTimeline", "Id");
        }
    }
}
