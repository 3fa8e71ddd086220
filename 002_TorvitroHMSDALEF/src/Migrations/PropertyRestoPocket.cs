/*
 * Links each dict.Property row to an optional dict.StandardFolioPocket row through a new
 * RestaurantFolioPocketId column, and Down removes that link.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class PropertyRestoPocket : DbMigration
    {
        public override void Up()
        {
            AddColumn("dict.Property", "RestaurantFolioPocketId", c => c.Long());
            CreateIndex("dict.Property", "RestaurantFolioPocketId");
            // The column is nullable, so existing properties start with no pocket and still
            // satisfy the new foreign key.
            AddForeignKey("dict.Property", "RestaurantFolioPocketId", "dict.StandardFolioPocket", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dict.Property", "RestaurantFolioPocketId", "dict.StandardFolioPocket");
            DropIndex("dict.Property", new[] { "RestaurantFolioPocketId" });
            DropColumn("dict.Property", "RestaurantFolioPocketId");
        }
    }
}
