/*
 * Copies each transaction's ServiceItemVariantId from the ReservationTimelineServiceItem whose Id
 * equals its ServiceItemId. Transactions without a match keep their value, and Down does nothing.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TransactionFillServiceItemVariantId : DbMigration
    {
        public override void Up()
        {
            Sql(@"
update [Transaction]
set ServiceItemVariantId = rtsi.ServiceItemVariantId
from ReservationTimelineServiceItem rtsi
where rtsi.Id = ServiceItemId
");
        }
        
        public override void Down()
        {
        }
    }
}
