namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class TransactionDeleteAuditLog : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TransactionDeleteAuditLog));
        
        string IMigrationMetadata.Id
        {
            get { return "201508140810325_Transaction-DeleteAuditLog"; }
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
            DropForeignKey("dbo.Transaction", "PropertyAuditLogId", "dbo.PropertyAuditLog");
            DropForeignKey("dbo.ReservationTimeline", "PropertyAuditLogId", "dbo.PropertyAuditLog");
            DropIndex("dbo.Transaction", new[] { "PropertyAuditLogId" });
            DropIndex("dbo.ReservationTimeline", new[] { "PropertyAuditLogId" });
            DropColumn("dbo.Transaction", "PropertyAuditLogId");
            DropColumn("dbo.ReservationTimeline", "PropertyAuditLogId");
        }
        
        public override void Down()
        {
            AddColumn("dbo.ReservationTimeline", "PropertyAuditLogId", c => c.Long(nullable: false));
            AddColumn("dbo.Transaction", "PropertyAuditLogId", c => c.Long(nullable: false));
            CreateIndex("dbo.ReservationTimeline", "PropertyAuditLogId");
            CreateIndex("dbo.Transaction", "PropertyAuditLogId");
            AddForeignKey("dbo.ReservationTimeline", "PropertyAuditLogId", "dbo.PropertyAuditLog", "Id");
            AddForeignKey("dbo.Transaction", "PropertyAuditLogId", "dbo.PropertyAuditLog", "Id");
        }
    }
}
