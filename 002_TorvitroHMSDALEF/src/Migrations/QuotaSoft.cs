/*
 * Adds a non-nullable IsSoft flag to quotas, which existing rows get as false through the default.
 * Down removes the column again.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class QuotaSoft : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Quota", "IsSoft", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Quota", "IsSoft");
        }
    }
}
