/*
 * Turns the reservation-timeline service item table into a general Service table tied to a folio.
 * Up renames the table, adds folio, quantity and date columns, and drops the layout and posting
 * columns. It then copies the dates and folio from the linked timeline and reservation. The folio
 * foreign key is added last. Down restores the old shape in reverse but does not restore the
 * dropped data.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ServiceItemRefactor : DbMigration
    {
        public override void Up()
        {
            // Renaming comes first, so every later step uses the name dbo.Service.
            RenameTable("dbo.ReservationTimelineServiceItem", "Service");
            // The index on TimelineId is dropped before TimelineId is made nullable and is
            // recreated afterwards.
            DropIndex("dbo.Service", new[] { "TimelineId" });
            // Non-nullable, but its real values are set by the second SQL update below.
            AddColumn("dbo.Service", "FolioId", c => c.Long(nullable: false));
            AddColumn("dbo.Service", "TotalQuantity", c => c.Int());
            AddColumn("dbo.Service", "StartDateTime", c => c.DateTime());
            AddColumn("dbo.Service", "EndDateTime", c => c.DateTime());
            AlterColumn("dbo.Service", "TimelineId", c => c.Long());
            CreateIndex("dbo.Service", "FolioId");
            CreateIndex("dbo.Service", "TimelineId");
            // A single composite index over quantity and the date range.
            CreateIndex("dbo.Service", new[] { "TotalQuantity", "StartDateTime", "EndDateTime" });
            DropColumn("dbo.Service", "PostingSchema");
            DropColumn("dbo.Service", "Layout_IsUndefined");
            DropColumn("dbo.Service", "Layout_AdultCount");
            DropColumn("dbo.Service", "Layout_Child1Count");
            DropColumn("dbo.Service", "Layout_Child2Count");
            DropColumn("dbo.Service", "Layout_Child3Count");
            DropColumn("dbo.Service", "Layout_Child4Count");
            DropColumn("dbo.Service", "Layout_Child5Count");
            DropColumn("dbo.Service", "Layout_PutOnExtraBed");
            DropColumn("dbo.Service", "Layout_RoomCount");
            // Copies each service's start and end from its timeline's date range. Services without
            // a matching timeline keep null dates.
            Sql(@"
update
	s
set 
	s.StartDateTime = rt.DateRange_DateTimeFrom,
	s.EndDateTime = rt.DateRange_DateTimeTo
from 
	[Service] as s,
	ReservationTimeline rt
where
	s.TimelineId = rt.Id
");
            // Follows Service to ReservationTimeline to Reservation to take the reservation's
            // folio. Rows with no such chain are not updated.
            Sql(
                @"
update
	s
set 	
    s.FolioId = r.FolioId
from 
	[Service] as s,
	ReservationTimeline rt,
    Reservation r
where
	s.TimelineId = rt.Id     
    and rt.ReservationId = r.Id"
            );
            // The foreign key is created after FolioId is filled, so the check runs on the copied
            // values.
            AddForeignKey("dbo.Service", "FolioId", "dbo.Folio", "Id");
        }

        public override void Down()
        {
            // The restored columns come back empty or with default values, because the data
            // dropped in Up is gone.
            AddColumn("dbo.Service", "Layout_RoomCount", c => c.Int());
            AddColumn("dbo.Service", "Layout_PutOnExtraBed", c => c.Boolean(nullable: false));
            AddColumn("dbo.Service", "Layout_Child5Count", c => c.Int(nullable: false));
            AddColumn("dbo.Service", "Layout_Child4Count", c => c.Int(nullable: false));
            AddColumn("dbo.Service", "Layout_Child3Count", c => c.Int(nullable: false));
            AddColumn("dbo.Service", "Layout_Child2Count", c => c.Int(nullable: false));
            AddColumn("dbo.Service", "Layout_Child1Count", c => c.Int(nullable: false));
            AddColumn("dbo.Service", "Layout_AdultCount", c => c.Int(nullable: false));
            AddColumn("dbo.Service", "Layout_IsUndefined", c => c.Boolean(nullable: false));
            AddColumn("dbo.Service", "PostingSchema", c => c.Int(nullable: false));
            DropForeignKey("dbo.Service", "FolioId", "dbo.Folio");
            DropIndex("dbo.Service", new[] { "TotalQuantity", "StartDateTime", "EndDateTime" });
            DropIndex("dbo.Service", new[] { "TimelineId" });
            DropIndex("dbo.Service", new[] { "FolioId" });
            // TimelineId becomes required again only after its index is dropped, and the index is
            // then recreated.
            AlterColumn("dbo.Service", "TimelineId", c => c.Long(nullable: false));
            DropColumn("dbo.Service", "EndDateTime");
            DropColumn("dbo.Service", "StartDateTime");
            DropColumn("dbo.Service", "TotalQuantity");
            DropColumn("dbo.Service", "FolioId");
            CreateIndex("dbo.Service", "TimelineId");
            
            // The rename back is last, since every step above refers to dbo.Service.
            RenameTable("dbo.Service", "ReservationTimelineServiceItem");
        }
    }
}
