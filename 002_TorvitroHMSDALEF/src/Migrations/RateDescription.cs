/*
 * Adds an optional free-text Description column to dict.Rate. Down drops it, discarding any stored
 * descriptions.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class RateDescription : DbMigration
    {
        public override void Up()
        {
            AddColumn("dict.Rate", "Description", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dict.Rate", "Description");
        }
    }
}
