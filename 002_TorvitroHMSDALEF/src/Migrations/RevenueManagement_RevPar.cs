/*
 * Replaces the RoomTypeCategoryId foreign key on PropertyCalendarLoadSegment with a
 * RevenueManagementGroup string copied from the category's Code. It also adds that group to
 * RoomType, a Type integer to LoadSegment, and room count, stay revenue and planned RevPar to each
 * load segment row. Down rebuilds the key by matching Code and restores the old index and
 * constraint.
 */
using System;
using System.Data.Entity.Migrations;
    
namespace Torvitro.HMS.DAL.EF.Migrations
{
    public partial class RevenueManagement_RevPar : DbMigration
    {
        public override void Up()
        {
            // The constraint and the index that covers RoomTypeCategoryId must be removed first,
            // or the column drop at the end of Up is refused.
            DropForeignKey("dbo.PropertyCalendarLoadSegment", "RoomTypeCategoryId", "dict.RoomTypeCategory");
            DropIndex("dbo.PropertyCalendarLoadSegment", "IX_DateStatusCat");
            AddColumn("dict.RoomType", "RevenueManagementGroup", c => c.String(nullable: true, maxLength: 16));
            // Correlated subquery: the unqualified RoomTypeCategoryId is the RoomType row being
            // updated, so each row receives its own category's Code.
            Sql("update dict.RoomType set RevenueManagementGroup=(select Code from dict.RoomTypeCategory rtc where RoomTypeCategoryId=rtc.Id)");
            AddColumn("dict.LoadSegment", "Type", c => c.Int(nullable: false));
            AddColumn("dbo.PropertyCalendarLoadSegment", "RevenueManagementGroup", c => c.String(nullable: true, maxLength: 16));
            Sql("update dbo.PropertyCalendarLoadSegment set RevenueManagementGroup=(select Code from dict.RoomTypeCategory rtc where RoomTypeCategoryId=rtc.Id)");
            // The column was added nullable so existing rows could be filled first; this
            // tightening fails if any row's category lookup produced NULL.
            AlterColumn("dbo.PropertyCalendarLoadSegment", "RevenueManagementGroup", c => c.String(nullable: false, maxLength: 16));
            AddColumn("dbo.PropertyCalendarLoadSegment", "RoomsCount", c => c.Int(nullable: false));
            AddColumn("dbo.PropertyCalendarLoadSegment", "StayRevenue", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AddColumn("dbo.PropertyCalendarLoadSegment", "PlanRevPar", c => c.Decimal(precision: 18, scale: 2));
            CreateIndex("dbo.PropertyCalendarLoadSegment", new[] { "Date", "RevenueManagementGroup", "Status" }, name: "IX_DateStatusCat");
            DropColumn("dbo.PropertyCalendarLoadSegment", "RoomTypeCategoryId");
        }
        
        public override void Down()
        {
            AddColumn("dbo.PropertyCalendarLoadSegment", "RoomTypeCategoryId", c => c.Long(nullable: true));
            // Reverse lookup by Code; if two categories share a Code, the subquery returns several
            // rows and the update stops with an error.
            Sql("update dbo.PropertyCalendarLoadSegment set RoomTypeCategoryId=(select Id from dict.RoomTypeCategory rtc where RevenueManagementGroup=rtc.Code)");
            AlterColumn("dbo.PropertyCalendarLoadSegment", "RoomTypeCategoryId", c => c.Long(nullable: false));
            DropIndex("dbo.PropertyCalendarLoadSegment", "IX_DateStatusCat");
            DropColumn("dbo.PropertyCalendarLoadSegment", "PlanRevPar");
            DropColumn("dbo.PropertyCalendarLoadSegment", "StayRevenue");
            DropColumn("dbo.PropertyCalendarLoadSegment", "RoomsCount");
            DropColumn("dbo.PropertyCalendarLoadSegment", "RevenueManagementGroup");
            DropColumn("dict.LoadSegment", "Type");
            DropColumn("dict.RoomType", "RevenueManagementGroup");
            CreateIndex("dbo.PropertyCalendarLoadSegment", new[] { "Date", "RoomTypeCategoryId", "Status" }, name: "IX_DateStatusCat");
            AddForeignKey("dbo.PropertyCalendarLoadSegment", "RoomTypeCategoryId", "dict.RoomTypeCategory", "Id");
        }
    }
}
