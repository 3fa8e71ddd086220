namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class CreditCardExtraData : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.CreditCardOperation", "ExtraData", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.CreditCardOperation", "ExtraData");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201711050920525_CreditCardExtraData"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly ResourceManager Resources = new ResourceManager(typeof(CreditCardExtraData));
    }
}
