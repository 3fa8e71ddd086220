using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
using Torvitro.HMS.DAL.EF.Helpers;
using Torvitro.HMS.Entities.Security;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.DAL.EF.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class BookingPermissions : TorvitroDbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(BookingPermissions));

        string IMigrationMetadata.Id
        {
            get { return "201904111044274_Booking-Permissions"; }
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
            AddPermission(TorvitroPermission.Booking_Guarantee_View, TorvitroPermission.Booking_Read);
            AddPermission(TorvitroPermission.Booking_Services_View, TorvitroPermission.Booking_Read);
            AddPermission(TorvitroPermission.Booking_CompanyProfile_View, TorvitroPermission.Booking_Read);

            AddPermission(TorvitroPermission.Booking_Guarantee_Edit, TorvitroPermission.Booking_Edit);
            AddPermission(TorvitroPermission.Booking_Services_Edit, TorvitroPermission.Booking_Edit);
        }
        
        public override void Down()
        {
        }
    }
}
