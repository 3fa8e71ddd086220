namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class ReservationIsLate : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ReservationIsLate));
        
        string IMigrationMetadata.Id
        {
            get { return "201506302147294_Reservation-IsLate"; }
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
            AddColumn("dbo.Reservation", "IsLate", c => c.Boolean(nullable: false, defaultValue: false));
            AlterColumn("dbo.Reservation", "CrsAccount", c => c.String(maxLength: 64));
            AlterColumn("dict.ServiceItemVariant", "Comment", c => c.String());
        }
        
        public override void Down()
        {
            AlterColumn("dict.ServiceItemVariant", "Comment", c => c.String(maxLength: 2000));
            AlterColumn("dbo.Reservation", "CrsAccount", c => c.String());
            DropColumn("dbo.Reservation", "IsLate");
        }
    }
}
