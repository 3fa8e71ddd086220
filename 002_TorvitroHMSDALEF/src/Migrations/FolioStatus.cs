namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class FolioStatus : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(FolioStatus));
        
        string IMigrationMetadata.Id
        {
            get { return "201508131839327_Folio-Status"; }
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
            AddColumn("dbo.Folio", "Status", c => c.String(maxLength: 8));
            Sql("update Folio set [Status]='CLOSED'");
            Sql(@"
update f set f.[Status] = 'OPEN'
from Folio f
inner join Reservation r on r.FolioId = f.Id
where r.[Status] in ('IN', 'RES', 'TMPOUT')
");
            Sql(@"
update f set f.[Status] = 'OPEN'
from Folio f
inner join GroupBooking gb on gb.FolioId = f.Id
where gb.[Status] in ('IN', 'CONF')
");
            Sql(@"
update f set f.[Status] = 'OPEN'
from Folio f
inner join GuestProfile gp on gp.FolioId = f.Id
where gp.[Status] in ('OPEN')
");
            Sql(@"
update f set f.[Status] = 'OPEN'
from Folio f
inner join CompanyProfile cp on cp.FolioId = f.Id
where cp.[Status] in ('OPEN')
");
        }
        
        public override void Down()
        {
            DropColumn("dbo.Folio", "Status");
        }
    }
}
