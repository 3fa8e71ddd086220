/*
 * Moves the quota item room count into a new Layout_RoomCount column, which is also added as
 * nullable to reservation timelines and their service items. On upgrade Layout_AdultCount becomes
 * a per-room figure, and Down multiplies it back.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Layout_RoomCount : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.QuotaItem", "Layout_RoomCount", c => c.Int());
            AddColumn("dbo.ReservationTimelineServiceItem", "Layout_RoomCount", c => c.Int());
            AddColumn("dbo.ReservationTimeline", "Layout_RoomCount", c => c.Int());
            // Must run before RoomCount is dropped because it reads it; 6 adults in 3 rooms
            // becomes Layout_RoomCount 3, Layout_AdultCount 2.
            Sql("update dbo.QuotaItem set Layout_RoomCount = RoomCount, Layout_AdultCount = Layout_AdultCount / RoomCount");
            DropColumn("dbo.QuotaItem", "RoomCount");
        }
        
        public override void Down()
        {
            AddColumn("dbo.QuotaItem", "RoomCount", c => c.Int(nullable: false));
            // Reverses the split: 2 adults per room in 3 rooms gives 6 again.
            Sql("update dbo.QuotaItem set RoomCount = Layout_RoomCount, Layout_AdultCount = Layout_AdultCount * Layout_RoomCount");
            DropColumn("dbo.ReservationTimeline", "Layout_RoomCount");
            DropColumn("dbo.ReservationTimelineServiceItem", "Layout_RoomCount");
            DropColumn("dbo.QuotaItem", "Layout_RoomCount");
        }
    }
}
