namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class PropertyCalendarAddRoomType : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(PropertyCalendarAddRoomType));
        
        string IMigrationMetadata.Id
        {
            get { return "201612270816212_PropertyCalendar-Add-RoomType"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            AddColumn("dbo.PropertyCalendar", "RoomTypeId", c => c.Long());
            CreateIndex("dbo.PropertyCalendar", "RoomTypeId");
            AddForeignKey("dbo.PropertyCalendar", "RoomTypeId", "dict.RoomType", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.PropertyCalendar", "RoomTypeId", "dict.RoomType");
            DropIndex("dbo.PropertyCalendar", new[] { "RoomTypeId" });
            DropColumn("dbo.PropertyCalendar", "RoomTypeId");
        }
    }
}
