namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using Torvitro.HMS.DAL.EF.Helpers;
    using Torvitro.HMS.Entities.Security;

    [GeneratedCode( "EntityFramework.Migrations", "6.2.0-61023" )]
    public sealed partial class UserInfoPermissions : TorvitroDbMigration
    {
        public override void Up()
        {
            AddPermission( TorvitroPermission.Booking_CredentialDocument_View, TorvitroPermission.Booking_CreateNew );
            AddPermission( TorvitroPermission.Booking_CredentialDocument_Edit, TorvitroPermission.Booking_CreateNew );

            AddPermission( TorvitroPermission.Booking_GuestAddress_View, TorvitroPermission.Booking_CreateNew );
            AddPermission( TorvitroPermission.Booking_GuestAddress_Edit, TorvitroPermission.Booking_CreateNew );

            AddPermission( TorvitroPermission.Booking_GuestPhoneNumber_View, TorvitroPermission.Booking_CreateNew );
            AddPermission( TorvitroPermission.Booking_GuestPhoneNumber_Edit, TorvitroPermission.Booking_CreateNew );

            AddPermission( TorvitroPermission.Booking_GuestBirthDate_View, TorvitroPermission.Booking_CreateNew );
            AddPermission( TorvitroPermission.Booking_GuestBirthDate_Edit, TorvitroPermission.Booking_CreateNew );

            AddPermission( TorvitroPermission.HiLeveLog_View, TorvitroPermission.Booking_Read );
        }
        
        public override void Down()
        {
        }
    }
}
