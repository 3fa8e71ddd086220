using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Torvitro.HMS.DAL.EF.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AmoExternalId : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            Sql(@"
insert into 
	ExternalIds(EntityType, EntityId, SystemId, Value)
select 
	'Torvitro.HMS.Entities.Reservation', r.Id, 'AMO', RIGHT(LTRIM(RTRIM(r.CrsAccount)), LEN(LTRIM(RTRIM(r.CrsAccount)))-4)
from 
	Reservation r 
where 
	r.CrsAccount like 'AMO-%'
");
            Sql("update Reservation set Irrevocable=1 where Status='OUT'");
        }
        
        public override void Down()
        {
        }

        string IMigrationMetadata.Id
        {
            get { return "202009101337274_AmoExternalId"; }
        }
        
        string IMigrationMetadata.Source => null;
        
        string IMigrationMetadata.Target => Resources.GetString("Target");

        private readonly ResourceManager Resources = new ResourceManager(typeof(AmoExternalId));
    }
}
