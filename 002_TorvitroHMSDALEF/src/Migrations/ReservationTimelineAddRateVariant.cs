/*
 * Schema migration linking ReservationTimeline rows to an optional dict.RateVariant; Down removes
 * the key, index and column in reverse order.
 */
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.Infrastructure;

namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ReservationTimelineAddRateVariant : DbMigration
    {
        public override void Up()
        {
            // Nullable, so existing rows get no rate variant.
            AddColumn("dbo.ReservationTimeline", "RateVariantId", c => c.Long());
            CreateIndex("dbo.ReservationTimeline", "RateVariantId");
            // With cascade delete, removing a rate variant also deletes every timeline row
            // pointing at it.
            AddForeignKey("dbo.ReservationTimeline", "RateVariantId", "dict.RateVariant", "Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
            // The foreign key goes first, since the column cannot be dropped while a constraint
            // still references it.
            DropForeignKey("dbo.ReservationTimeline", "RateVariantId", "dict.RateVariant");
            DropIndex("dbo.ReservationTimeline", new[] { "RateVariantId" });
            DropColumn("dbo.ReservationTimeline", "RateVariantId");
        }
    }
}
