namespace Torvitro.HMS.DAL.EF.Migrations
{
    using Helpers;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    using Torvitro.HMS.Entities.Security;

    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddNewPermissionKeyCard : TorvitroDbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            //MIB-278
            this.AddPermission(TorvitroPermission.Booking_CreateKeyCardForReservations.Id, TorvitroPermission.Booking_CreateKeyCard.Id);
        }
        
        public override void Down()
        {
        }

        string IMigrationMetadata.Id
        {
            get { return "201708221246417_AddNewPermission-KeyCard"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly ResourceManager Resources = new ResourceManager(typeof(AddNewPermissionKeyCard));
    }
}
