/*
 * Schema migration making Service.StartDateTime and EndDateTime required, with Down making them
 * nullable again. Each direction drops the composite index over TotalQuantity and both dates,
 * alters the columns, then rebuilds the same index.
 */
using System;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.Infrastructure;

namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ServiceDateRange : DbMigration
    {
        public override void Up()
        {
            // SQL Server will not alter a column that an index covers, so the index is dropped
            // first and recreated after the change.
            DropIndex("dbo.Service", new[] { "TotalQuantity", "StartDateTime", "EndDateTime" });
            // This fails if any existing row still holds NULL in either date column.
            AlterColumn("dbo.Service", "StartDateTime", c => c.DateTime(nullable: false));
            AlterColumn("dbo.Service", "EndDateTime", c => c.DateTime(nullable: false));
            CreateIndex("dbo.Service", new[] { "TotalQuantity", "StartDateTime", "EndDateTime" });
        }
        
        public override void Down()
        {
            DropIndex("dbo.Service", new[] { "TotalQuantity", "StartDateTime", "EndDateTime" });
            AlterColumn("dbo.Service", "EndDateTime", c => c.DateTime());
            AlterColumn("dbo.Service", "StartDateTime", c => c.DateTime());
            CreateIndex("dbo.Service", new[] { "TotalQuantity", "StartDateTime", "EndDateTime" });
        }
    }
}
