/*
 * Binds each shared booking to a quota item through a new nullable QuotaItemId column with its own
 * index and foreign key, then fills the column from existing rows.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class QuotaItem_ReservationBinding : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SharedBooking", "QuotaItemId", c => c.Long());
            CreateIndex("dbo.SharedBooking", "QuotaItemId");
            AddForeignKey("dbo.SharedBooking", "QuotaItemId", "dbo.QuotaItem", "Id");
            // Takes the item of the booking's quota whose room type matches a shared timeline of
            // that booking; bookings with no match keep null.
            Sql(@"update SharedBooking set QuotaItemId = qi.Id from QuotaItem qi, SharedTimeline st where qi.QuotaId = SharedBooking.QuotaId and st.SharedBookingId = SharedBooking.Id and qi.RoomTypeId = st.RoomTypeId");
        }
        
        public override void Down()
        {
            // The key goes before the index and column, which cannot be dropped while referenced.
            DropForeignKey("dbo.SharedBooking", "QuotaItemId", "dbo.QuotaItem");
            DropIndex("dbo.SharedBooking", new[] { "QuotaItemId" });
            DropColumn("dbo.SharedBooking", "QuotaItemId");
        }
    }
}
