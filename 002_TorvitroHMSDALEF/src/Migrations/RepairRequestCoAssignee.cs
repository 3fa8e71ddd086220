using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Torvitro.HMS.DAL.EF.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class RepairRequestCoAssignee : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(RepairRequestCoAssignee));

        string IMigrationMetadata.Id
        {
            get { return "201903251738369_RepairRequest-CoAssignee"; }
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
            AddColumn("dbo.RepairRequest", "CoAssignedUserId", c => c.Long());
            CreateIndex("dbo.RepairRequest", "CoAssignedUserId");
            AddForeignKey("dbo.RepairRequest", "CoAssignedUserId", "security.User", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.RepairRequest", "CoAssignedUserId", "security.User");
            DropIndex("dbo.RepairRequest", new[] { "CoAssignedUserId" });
            DropColumn("dbo.RepairRequest", "CoAssignedUserId");
        }
    }
}
