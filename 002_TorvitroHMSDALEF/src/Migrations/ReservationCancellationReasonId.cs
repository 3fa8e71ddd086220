namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class ReservationCancellationReasonId : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.Reservation", "CancellationReasonId", c => c.Long());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Reservation", "CancellationReasonId");
        }

        readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(ReservationCancellationReasonId));

        string IMigrationMetadata.Id
        {
            get { return "201601181311181_ReservationCancellationReasonId"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
