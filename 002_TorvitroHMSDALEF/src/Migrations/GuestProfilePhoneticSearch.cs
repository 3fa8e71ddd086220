/*
 * Adds three nullable phonetic name columns to dbo.GuestInfoBase and an NlsCode string column to
 * dict.Language. Down drops the same four columns.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class GuestProfilePhoneticSearch : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.GuestInfoBase", "PhoneticFirstName", c => c.String());
            AddColumn("dbo.GuestInfoBase", "PhoneticMiddleName", c => c.String());
            AddColumn("dbo.GuestInfoBase", "PhoneticLastName", c => c.String());
            AddColumn("dict.Language", "NlsCode", c => c.String());
        }
        
        /// <summary>
        /// Drops the columns in the reverse order of Up, and any values stored in them are lost.
        /// </summary>
        public override void Down()
        {
            DropColumn("dict.Language", "NlsCode");
            DropColumn("dbo.GuestInfoBase", "PhoneticLastName");
            DropColumn("dbo.GuestInfoBase", "PhoneticMiddleName");
            DropColumn("dbo.GuestInfoBase", "PhoneticFirstName");
        }
    }
}
