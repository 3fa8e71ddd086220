/*
 * Changes the ReservationTimeline-to-RateVariant key from cascade delete to clearing RateVariantId
 * when a rate variant is deleted; Down restores cascade delete.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class RateVariantCascadeDelete : DbMigration
    {
        public override void Up()
        {
            DropForeignKey("dbo.ReservationTimeline", "RateVariantId", "dict.RateVariant");
            AddForeignKey("dbo.ReservationTimeline", "RateVariantId", "dict.RateVariant", "Id");

            // The EF-named key must be gone before the raw SQL recreates it under the same name,
            // which Down's DropForeignKey relies on.
            DropForeignKey("dbo.ReservationTimeline", "RateVariantId", "dict.RateVariant");
            Sql(@"
ALTER TABLE [dbo].[ReservationTimeline]  WITH CHECK ADD  CONSTRAINT [FK_dbo.ReservationTimeline_dict.RateVariant_RateVariantId] FOREIGN KEY([RateVariantId])
REFERENCES [dict].[RateVariant] ([Id])
ON DELETE SET NULL");
            // WITH CHECK validated the existing rows; this statement enables the constraint.
            Sql("ALTER TABLE [dbo].[ReservationTimeline] CHECK CONSTRAINT [FK_dbo.ReservationTimeline_dict.RateVariant_RateVariantId]");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.ReservationTimeline", "RateVariantId", "dict.RateVariant");
            AddForeignKey("dbo.ReservationTimeline", "RateVariantId", "dict.RateVariant", "Id", cascadeDelete: true);
        }
    }
}
