/*
 * Adds a nullable Guid FiasStreet column to GuestInfoBase so existing guest rows stay valid; Down
 * drops it and its values.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class GuestFiasStreet : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.GuestInfoBase", "FiasStreet", c => c.Guid());
        }
        
        public override void Down()
        {
            DropColumn("dbo.GuestInfoBase", "FiasStreet");
        }
    }
}
