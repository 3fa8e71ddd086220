/*
 * Adds a non-null integer VisaKind column to dict.VisaType on upgrade; Down drops it, losing its
 * stored values.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class VisaKind : DbMigration
    {
        public override void Up()
        {
            AddColumn("dict.VisaType", "VisaKind", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dict.VisaType", "VisaKind");
        }
    }
}
