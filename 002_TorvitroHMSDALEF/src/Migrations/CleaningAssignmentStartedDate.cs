namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class CleaningAssignmentStartedDate : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.CleaningAssignment", "StartedDate", c => c.DateTime());
        }
        
        public override void Down()
        {
            DropColumn("dbo.CleaningAssignment", "StartedDate");
        }
    }
}
