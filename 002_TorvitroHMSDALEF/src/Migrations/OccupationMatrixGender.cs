using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Torvitro.HMS.DAL.EF.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class OccupationMatrixGender : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(OccupationMatrixGender));

        string IMigrationMetadata.Id
        {
            get { return "201904081912252_OccupationMatrix-Gender"; }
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
            AddColumn("dbo.OccupationMatrix", "Gender", c => c.String(maxLength: 1));
            Sql(@"
update 
    om
set 
    Gender = t1.Gender
from OccupationMatrix as om
inner join
	(select 
		st.SharedBookingId, gib.Sex as Gender
	from 
		ReservationTimeline rt, 
		Reservation r, 
		GuestInfoBase gib, 
		SharedTimeline st 
	where 
		rt.ReservationId = r.Id 
		and r.MainGuestId = gib.Id 
		and rt.SharedTimelineId = st.Id 
		and gib.Sex is not null) t1 on t1.SharedBookingId = om.SharedBookingId
");
        }
        
        public override void Down()
        {
            DropColumn("dbo.OccupationMatrix", "Gender");
        }
    }
}
