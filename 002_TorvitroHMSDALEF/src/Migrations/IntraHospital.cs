/*
 * Adds dbo.HospitalMasters on Up and removes it on Down, with no keys to other tables.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class IntraHospital : DbMigration
    {
        public override void Up()
        {
            // HospitalName holds at most 255, HospitalCode 8 and IntraApiKey 15 characters, and
            // longer values fail to save. ClientGLID, ClientID and InstitutionID are required but
            // have no index. SyncVersion is a rowversion maintained by the server.
            CreateTable(
                "dbo.HospitalMasters",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        ClientGLID = c.Long(nullable: false),
                        HospitalName = c.String(maxLength: 255),
                        SyncVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        Deleted = c.Boolean(nullable: false),
                        RActive = c.Boolean(nullable: false),
                        CreatedOn = c.DateTime(nullable: false),
                        ClientID = c.Long(nullable: false),
                        InstitutionID = c.Long(nullable: false),
                        HospitalCode = c.String(maxLength: 8),
                        IntraApiKey = c.String(maxLength: 15),
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        public override void Down()
        {
            // Dropping the table deletes every hospital row.
            DropTable("dbo.HospitalMasters");
        }
    }
}
