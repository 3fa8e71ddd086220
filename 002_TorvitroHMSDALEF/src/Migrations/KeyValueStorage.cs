/*
 * Creates the dbo.KeyValueStorage table, which holds string values under required keys of up to
 * 255 characters, with audit dates and two optional user links to security.User; Down removes it.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class KeyValueStorage : DbMigration
    {
        public override void Up()
        {
            // Timestamp is a rowversion column, so the database itself writes a new value on every
            // insert and update; the two user columns get indexes in addition to their foreign
            // keys.
            CreateTable(
                "dbo.KeyValueStorage",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Key = c.String(nullable: false, maxLength: 255),
                        Value = c.String(),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDate = c.DateTime(nullable: false),
                        ModifiedDate = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .Index(t => t.ModifiedUserId)
                .Index(t => t.CreatedUserId);
            
        }
        
        public override void Down()
        {
            // Down undoes Up in reverse order: first both foreign keys to security.User, then
            // their indexes, and only then the table itself.
            DropForeignKey("dbo.KeyValueStorage", "ModifiedUserId", "security.User");
            DropForeignKey("dbo.KeyValueStorage", "CreatedUserId", "security.User");
            DropIndex("dbo.KeyValueStorage", new[] { "CreatedUserId" });
            DropIndex("dbo.KeyValueStorage", new[] { "ModifiedUserId" });
            DropTable("dbo.KeyValueStorage");
        }
    }
}
