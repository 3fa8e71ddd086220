/*
 * Schema migration that links channels to an optional transaction code and makes each channel room
 * type's room type required. Up first drops the room type key and index, then changes that column,
 * then rebuilds them along with the new column's index and key. Down undoes these steps in reverse
 * dependency order.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class ChannelDepositTransactionCode : DbMigration
    {
        public override void Up()
        {
            // The key and index are dropped first because the column they cover is altered below.
            this.DropForeignKey("ch.ChannelRoomType", "RoomTypeId", "dict.RoomType");
            this.DropIndex("ch.ChannelRoomType", new[] { "RoomTypeId" });
            this.AddColumn("ch.Channel", "DepositTransactionCodeId", c => c.Long());
            // To fix migration, which fails as being unable to create index for nullable column
            this.Sql("delete from ch.ChannelRoomType where RoomTypeId is null");
            // Succeeds because no null remains after the delete, so no null blocks the change.
            this.AlterColumn("ch.ChannelRoomType", "RoomTypeId", c => c.Long(nullable: false));
            this.CreateIndex("ch.Channel", "DepositTransactionCodeId");
            this.CreateIndex("ch.ChannelRoomType", "RoomTypeId");
            this.AddForeignKey("ch.Channel", "DepositTransactionCodeId", "dict.TransactionCode", "Id");
            // Unlike the key Down restores, this one cascades deletes from room types to channel
            // room types.
            this.AddForeignKey("ch.ChannelRoomType", "RoomTypeId", "dict.RoomType", "Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
            this.DropForeignKey("ch.ChannelRoomType", "RoomTypeId", "dict.RoomType");
            this.DropForeignKey("ch.Channel", "DepositTransactionCodeId", "dict.TransactionCode");
            this.DropIndex("ch.ChannelRoomType", new[] { "RoomTypeId" });
            this.DropIndex("ch.Channel", new[] { "DepositTransactionCodeId" });
            // Rows deleted by Up are not restored; only the column's nullability returns.
            this.AlterColumn("ch.ChannelRoomType", "RoomTypeId", c => c.Long());
            this.DropColumn("ch.Channel", "DepositTransactionCodeId");
            this.CreateIndex("ch.ChannelRoomType", "RoomTypeId");
            this.AddForeignKey("ch.ChannelRoomType", "RoomTypeId", "dict.RoomType", "Id");
        }
    }
}
