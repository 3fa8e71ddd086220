/*
 * Makes dict.ServiceItem.DefaultFolioPocketId, a foreign key to dict.StandardFolioPocket, optional
 * on Up and required on Down. Each direction drops the key and index, alters the column, then
 * rebuilds both in reverse order.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ServiceItemStandardPocketNullable : DbMigration
    {
        public override void Up()
        {
            // The foreign key goes first and returns last because it depends on the column.
            DropForeignKey("dict.ServiceItem", "DefaultFolioPocketId", "dict.StandardFolioPocket");
            DropIndex("dict.ServiceItem", new[] { "DefaultFolioPocketId" });
            AlterColumn("dict.ServiceItem", "DefaultFolioPocketId", c => c.Long());
            CreateIndex("dict.ServiceItem", "DefaultFolioPocketId");
            // No cascadeDelete here, so deleting a pocket no longer removes its service items.
            AddForeignKey("dict.ServiceItem", "DefaultFolioPocketId", "dict.StandardFolioPocket", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dict.ServiceItem", "DefaultFolioPocketId", "dict.StandardFolioPocket");
            DropIndex("dict.ServiceItem", new[] { "DefaultFolioPocketId" });
            AlterColumn("dict.ServiceItem", "DefaultFolioPocketId", c => c.Long(nullable: false));
            CreateIndex("dict.ServiceItem", "DefaultFolioPocketId");
            // Down restores cascade delete. The preceding AlterColumn fails if any row holds a
            // null pocket id.
            AddForeignKey("dict.ServiceItem", "DefaultFolioPocketId", "dict.StandardFolioPocket", "Id", cascadeDelete: true);
        }
    }
}
