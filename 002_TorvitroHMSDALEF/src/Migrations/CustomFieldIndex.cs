namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class CustomFieldIndex : DbMigration
    {
        public override void Up()
        {
            DropIndex("dbo.CustomFieldValue", new[] { "CustomFieldId" });
            DropIndex("dbo.CustomFieldValue", new[] { "EntityTypeId" });
            CreateIndex("dbo.CustomFieldValue", new[] { "ObjectId", "EntityTypeId", "CustomFieldId" });
            CreateIndex("dbo.Transaction", "ScheduledDate");
        }
        
        public override void Down()
        {
            DropIndex("dbo.Transaction", new[] { "ScheduledDate" });
            DropIndex("dbo.CustomFieldValue", new[] { "ObjectId", "EntityTypeId", "CustomFieldId" });
            CreateIndex("dbo.CustomFieldValue", "EntityTypeId");
            CreateIndex("dbo.CustomFieldValue", "CustomFieldId");
        }
    }
}
