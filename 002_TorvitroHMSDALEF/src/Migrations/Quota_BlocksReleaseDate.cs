/*
 * Adds a nullable BlocksReleaseDate column to dbo.Quota, so existing quotas start with null, and
 * drops it on downgrade.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Quota_BlocksReleaseDate : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Quota", "BlocksReleaseDate", c => c.DateTime());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Quota", "BlocksReleaseDate");
        }
    }
}
