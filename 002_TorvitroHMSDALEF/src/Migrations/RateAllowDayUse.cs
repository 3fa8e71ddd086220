/*
 * Adds a non-nullable AllowDayUse flag to rates with a default of true, so every existing rate
 * permits day use. Down drops the column.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class RateAllowDayUse : DbMigration
    {
        public override void Up()
        {
            AddColumn("dict.Rate", "AllowDayUse", c => c.Boolean(nullable: false, defaultValue: true));
        }
        
        public override void Down()
        {
            DropColumn("dict.Rate", "AllowDayUse");
        }
    }
}
