/*
 * Gives each channel a nullable direct-bill transaction code linked to the TransactionCode
 * dictionary and seeds it from the channel's deposit code; Down undoes this.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ExtChannelDirectBillPayment : DbMigration
    {
        public override void Up()
        {
            AddColumn("ch.Channel", "DirectBillTransactionCodeId", c => c.Long());
            CreateIndex("ch.Channel", "DirectBillTransactionCodeId");
            AddForeignKey("ch.Channel", "DirectBillTransactionCodeId", "dict.TransactionCode", "Id");
            // This runs after the key is added, so every copied deposit code must match an
            // existing TransactionCode Id.
            Sql("update ch.Channel set DirectBillTransactionCodeId = DepositTransactionCodeId");
        }
        
        public override void Down()
        {
            // The key and the index must be dropped before the column they reference.
            DropForeignKey("ch.Channel", "DirectBillTransactionCodeId", "dict.TransactionCode");
            DropIndex("ch.Channel", new[] { "DirectBillTransactionCodeId" });
            DropColumn("ch.Channel", "DirectBillTransactionCodeId");
        }
    }
}
