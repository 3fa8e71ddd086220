namespace Torvitro.HMS.DAL.EF.Migrations
{
    using Helpers;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    using Torvitro.HMS.Entities.Security;

    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddNewPermissions : TorvitroDbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            //MIB-372
            this.AddPermission(TorvitroPermission.ServiceControl_ReleaseWithoutKey.Id, TorvitroPermission.ServiceControl_Release.Id);
            this.AddPermission(TorvitroPermission.Clients_Module_CompanyProfileAccess.Id, TorvitroPermission.Clients_Module_Access.Id);
            this.AddPermission(TorvitroPermission.Clients_Module_CompanyProfileChange.Id, TorvitroPermission.Clients_Module_Access.Id);
        }
        
        public override void Down()
        {
        }

        string IMigrationMetadata.Id
        {
            get { return "201708041015236_AddNewPermissions"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly ResourceManager Resources = new ResourceManager(typeof(AddNewPermissions));
    }
}
