using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
using Torvitro.HMS.DAL.EF.Helpers;
using Torvitro.HMS.Entities.Security;

namespace Torvitro.HMS.DAL.EF.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class Folio_AddPermission : TorvitroDbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddPermission(TorvitroPermission.Folio_PostWithoutDetalization, TorvitroPermission.Booking_Folio_Change);    
        }
        
        public override void Down()
        {
        }

        string IMigrationMetadata.Id
        {
            get { return "202009091535402_Folio_AddPermission"; }
        }

        string IMigrationMetadata.Source => null;
        
        string IMigrationMetadata.Target => Resources.GetString("Target");

        private readonly ResourceManager Resources = new ResourceManager(typeof(Folio_AddPermission));
    }
}
