/*
 * Moves StayChargeUnit from Quota down to each QuotaItem, copying each item's value from its
 * parent quota before the quota column is dropped, and caps Reservation's StayChargeUnit at three
 * characters.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class QuotaItem_StayChargeType : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.QuotaItem", "StayChargeUnit", c => c.String(maxLength: 3));
            // This must run between adding the column and dropping the source column; items whose
            // QuotaId matches no quota stay null.
            Sql("update QuotaItem set StayChargeUnit = q.StayChargeUnit from Quota q where q.Id = QuotaItem.QuotaId");
            AlterColumn("dbo.Reservation", "StayChargeUnit", c => c.String(maxLength: 3));
            DropColumn("dbo.Quota", "StayChargeUnit");
        }
        
        public override void Down()
        {
            AddColumn("dbo.Quota", "StayChargeUnit", c => c.String());
            AlterColumn("dbo.Reservation", "StayChargeUnit", c => c.String());
            DropColumn("dbo.QuotaItem", "StayChargeUnit");
        }
    }
}
