/*
 * Gives each custom field value a generic owner as a pair of entity type and object id, in place
 * of separate per-entity key columns. Up adds the two columns, fills them from the existing keys
 * and the field's placement, then indexes and links EntityTypeId; Down removes them in reverse
 * order.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class CustomFieldValueEntityTypeObjectIdAdd : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.CustomFieldValue", "EntityTypeId", c => c.Long(nullable: false));
            AddColumn("dbo.CustomFieldValue", "ObjectId", c => c.Long(nullable: false));
            // Maps the field's CustomFieldPlacement, 1 to 6, to the dict.EntityType row with the
            // matching name, so placement 2 yields the GroupBooking type id.
            Sql(
                @"update cfv
set cfv.EntityTypeId = CASE  
                        WHEN cf.CustomFieldPlacement = 1 THEN (select top 1 id from dict.EntityType where [Name]='Torvitro.HMS.Entities.Reservation')
                        WHEN cf.CustomFieldPlacement = 2 THEN (select top 1 id from dict.EntityType where [Name]='Torvitro.HMS.Entities.GroupBooking')
                        WHEN cf.CustomFieldPlacement = 3 THEN (select top 1 id from dict.EntityType where [Name]='Torvitro.HMS.Entities.CompanyProfile')
						WHEN cf.CustomFieldPlacement = 4 THEN (select top 1 id from dict.EntityType where [Name]='Torvitro.HMS.Entities.GuestProfile')
						WHEN cf.CustomFieldPlacement = 5 THEN (select top 1 id from dict.EntityType where [Name]='Torvitro.HMS.Entities.ReservationGuest')
						WHEN cf.CustomFieldPlacement = 6 THEN (select top 1 id from dict.EntityType where [Name]='Quirco.Common.Entities.Security.User')
                    END 
from dbo.CustomFieldValue cfv
    inner join dict.CustomField cf on
        cf.Id = cfv.CustomFieldId"
            );
            // Rows with none of the four keys are deleted, so the COALESCE below always finds a
            // value.
            Sql("delete from CustomFieldValue where AccountId is null and ReservationId is null and GroupBookingId is null and UserProfileId is null");
            // Takes the first non-null key in this order; with AccountId null and ReservationId
            // 42, ObjectId becomes 42.
            Sql("update dbo.CustomFieldValue set ObjectId=COALESCE(AccountId, ReservationId,GroupBookingId, UserProfileId)");
            // The index and foreign key are added only after the data is filled.
            CreateIndex("dbo.CustomFieldValue", "EntityTypeId");
            AddForeignKey("dbo.CustomFieldValue", "EntityTypeId", "dict.EntityType", "Id");
        }
        
        public override void Down()
        {
            // The foreign key goes first because it depends on the column dropped below.
            DropForeignKey("dbo.CustomFieldValue", "EntityTypeId", "dict.EntityType");
            DropIndex("dbo.CustomFieldValue", new[] { "EntityTypeId" });
            DropColumn("dbo.CustomFieldValue", "ObjectId");
            DropColumn("dbo.CustomFieldValue", "EntityTypeId");
        }
    }
}
