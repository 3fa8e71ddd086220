namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class TaskStoreDocument : DbMigration
    {
        public override void Up()
        {
            AddColumn("task.Task", "StoreDocumentId", c => c.Long());
            CreateIndex("task.Task", "StoreDocumentId");
            AddForeignKey("task.Task", "StoreDocumentId", "store.StoreDocument", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("task.Task", "StoreDocumentId", "store.StoreDocument");
            DropIndex("task.Task", new[] { "StoreDocumentId" });
            DropColumn("task.Task", "StoreDocumentId");
        }
    }
}
