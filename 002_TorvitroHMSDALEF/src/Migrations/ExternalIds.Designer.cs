using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.Infrastructure;
using System.Data.Entity.Migrations.Model;
using System.Linq.Expressions;
using System.Resources;

namespace Torvitro.HMS.DAL.EF.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class ExternalIds : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "dbo.ExternalIds",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        EntityType = c.String(maxLength: 128),
                        EntityId = c.Long(nullable: false),
                        SystemId = c.String(maxLength: 32),
                        Key = c.String(maxLength: 64),
                        Value = c.String(maxLength: 256),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => new { t.EntityType, t.EntityId, t.SystemId }, name: "IX_ExtIdSys", unique: true)
                .Index(t => new { t.SystemId, t.Value }, name: "IX_ExtIdSysReverse");
        }
        
        public override void Down()
        {
            DropIndex("dbo.ExternalIds", "IX_ExtIdSysReverse");
            DropIndex("dbo.ExternalIds", "IX_ExtIdSys");
            DropTable("dbo.ExternalIds");
        }

        string IMigrationMetadata.Id
        {
            get { return "202009100909597_ExternalIds"; }
        }
        
        string IMigrationMetadata.Source => null;
        
        string IMigrationMetadata.Target => Resources.GetString("Target");

        private readonly ResourceManager Resources = new ResourceManager(typeof(ExternalIds));
    }
}
