namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class TransactionCodePaymentKindFix : DbMigration
    {
        public override void Up()
        {
            Sql("UPDATE dict.TransactionCode SET PaymentKind = 3 WHERE PaymentKind = 2 AND NOT EXISTS(select 1 from dict.TransactionCode where PaymentKind=3)");
            Sql("UPDATE dict.TransactionCode SET PaymentKind = 4 WHERE PaymentKind = 1 AND NOT EXISTS(select 1 from dict.TransactionCode where PaymentKind=4)");
        }
        
        public override void Down()
        {
        }
    }
}
