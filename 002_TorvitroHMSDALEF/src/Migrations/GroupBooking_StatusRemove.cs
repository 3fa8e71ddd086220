/*
 * Folds the BOOKING group booking status into CONF, then deletes the transaction code mapping rows
 * for BOOKING.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class GroupBooking_StatusRemove : DbMigration
    {
        public override void Up()
        {
            // Bookings are moved to CONF first, so none is left on the status whose mappings go
            // next.
            Sql("update GroupBooking set [Status]='CONF' where [Status]='BOOKING'");
            Sql("delete from dict.TransactionCodeGroupBookingStatus where GroupBookingStatus='BOOKING'");
        }
        
        /// <summary>
        /// Empty, so a rollback restores neither BOOKING statuses nor deleted rows.
        /// </summary>
        public override void Down()
        {
        }
    }
}
