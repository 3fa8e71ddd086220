namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public partial class AutotransferLimit : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.AutoTransferInstruction", "Limit", c => c.Decimal(precision: 18, scale: 2));
        }
        
        public override void Down()
        {
            DropColumn("dbo.AutoTransferInstruction", "Limit");
        }
    }
}
