/*
 * Moves GuestInfoBase settlement-type values into empty City and BirthCity columns and clears the
 * source; Down undoes nothing.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class MigrateSettlementType : DbMigration
    {
        public override void Up()
        {
            // LEN ignores trailing spaces, so a null, empty or all-space City counts as blank;
            // rows with a filled City keep both values.
            Sql(@"


update GuestInfoBase 
set 
    City = SettlementType,
    SettlementType = NULL
where LEN(ISNULL(City, '')) = 0 and SettlementType is not null


");
            Sql(@"
update GuestInfoBase 
set 
    BirthCity = BirthSettlementType,
    BirthSettlementType = NULL
where LEN(ISNULL(BirthCity, '')) = 0 and BirthSettlementType is not null

");

        }
        
        public override void Down()
        {
        }
    }
}
