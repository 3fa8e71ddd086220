/*
 * Adds two required boolean flags in one step, NoPost on accounts and ForceDefaultPackages on
 * rates; Down drops both in reverse order.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Resources;

    public sealed partial class RateAddForcePackages : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Account", "NoPost", c => c.Boolean(nullable: false));
            // The two columns sit on different tables, yet they are always applied and reverted
            // together.
            AddColumn("dict.Rate", "ForceDefaultPackages", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dict.Rate", "ForceDefaultPackages");
            DropColumn("dbo.Account", "NoPost");
        }
    }
}
