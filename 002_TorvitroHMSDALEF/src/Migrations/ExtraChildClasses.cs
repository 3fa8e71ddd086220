/*
 * Schema migration that adds two required integer columns, Layout_Child4Count and
 * Layout_Child5Count, to three tables. Up adds them, and Down removes the same six columns.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ExtraChildClasses : DbMigration
    {
        public override void Up()
        {
            // The new columns are non-nullable. Entity Framework's SQL Server generator gives them
            // the CLR default, so rows that already exist start with a count of 0.
            AddColumn("dbo.QuotaItem", "Layout_Child4Count", c => c.Int(nullable: false));
            AddColumn("dbo.QuotaItem", "Layout_Child5Count", c => c.Int(nullable: false));
            AddColumn("dbo.ReservationTimeline", "Layout_Child4Count", c => c.Int(nullable: false));
            AddColumn("dbo.ReservationTimeline", "Layout_Child5Count", c => c.Int(nullable: false));
            AddColumn("dbo.ReservationTimelineServiceItem", "Layout_Child4Count", c => c.Int(nullable: false));
            AddColumn("dbo.ReservationTimelineServiceItem", "Layout_Child5Count", c => c.Int(nullable: false));
        }
        
        /// <summary>
        /// Columns are dropped in the reverse of the order Up added them. Any counts stored in them
        /// are lost.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.ReservationTimelineServiceItem", "Layout_Child5Count");
            DropColumn("dbo.ReservationTimelineServiceItem", "Layout_Child4Count");
            DropColumn("dbo.ReservationTimeline", "Layout_Child5Count");
            DropColumn("dbo.ReservationTimeline", "Layout_Child4Count");
            DropColumn("dbo.QuotaItem", "Layout_Child5Count");
            DropColumn("dbo.QuotaItem", "Layout_Child4Count");
        }
    }
}
