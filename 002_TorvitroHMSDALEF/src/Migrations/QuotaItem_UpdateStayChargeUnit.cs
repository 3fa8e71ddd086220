/*
 * Changes only data in QuotaItem: Up runs two raw SQL updates on rows whose StayChargeUnit is
 * null. Down is empty, so rolling back leaves the updated values unchanged.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;

    public partial class QuotaItem_UpdateStayChargeUnit : DbMigration
    {
        public override void Up()
        {
            Sql("Update QuotaItem set StayChargeUnit='N' where StayChargeUnit is null");
            Sql("Update QuotaItem set Layout_AdultCount = Layout_AdultCount / Layout_RoomCount where StayChargeUnit is null");
        }

        public override void Down()
        {
        }
    }
}
