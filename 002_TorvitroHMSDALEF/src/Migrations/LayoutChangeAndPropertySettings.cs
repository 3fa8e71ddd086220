/*
 * Schema migration that adds an xml-typed ConfigurationXml column to dict.Property and a required
 * Layout_PutOnExtraBed flag to three reservation-related tables. Down drops the same four columns
 * in reverse order.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class LayoutChangeAndPropertySettings : DbMigration
    {
        public override void Up()
        {
            // storeType asks for the database xml type instead of the default string column type.
            AddColumn("dict.Property", "ConfigurationXml", c => c.String(storeType: "xml"));
            AddColumn("dbo.QuotaItem", "Layout_PutOnExtraBed", c => c.Boolean(nullable: false));
            AddColumn("dbo.ReservationTimeline", "Layout_PutOnExtraBed", c => c.Boolean(nullable: false));
            AddColumn("dbo.ReservationTimelineServiceItem", "Layout_PutOnExtraBed", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // Dropping these columns discards any values stored in them.
            DropColumn("dbo.ReservationTimelineServiceItem", "Layout_PutOnExtraBed");
            DropColumn("dbo.ReservationTimeline", "Layout_PutOnExtraBed");
            DropColumn("dbo.QuotaItem", "Layout_PutOnExtraBed");
            DropColumn("dict.Property", "ConfigurationXml");
        }
    }
}
