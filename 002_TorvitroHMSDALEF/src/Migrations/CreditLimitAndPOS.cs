namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class CreditLimitAndPOS : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CreditLimitAndPOS));
        
        string IMigrationMetadata.Id
        {
            get { return "201508101101568_CreditLimitAndPOS"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            CreateTable(
                "dict.CreditLimit",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Amount = c.Decimal(precision: 18, scale: 2),
                        Description = c.String(nullable: false, maxLength: 255),
                        Code = c.String(nullable: false, maxLength: 8),
                        PropertyId = c.Long(nullable: false),
                        Status = c.String(maxLength: 8),
                        DateCreated = c.DateTime(),
                        IsDeleted = c.Boolean(nullable: false),
                        RowNumber = c.Single(nullable: false),
                        IsReadOnly = c.Boolean(nullable: false),
                        Guid = c.String(maxLength: 10),
                        Hash = c.String(),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        DateLogged = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        DateModified = c.DateTime(nullable: false),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dict.Property", t => t.PropertyId)
                .Index(t => t.PropertyId)
                .Index(t => t.CreatedUserId)
                .Index(t => t.ModifiedUserId);
            
            CreateTable(
                "dict.StandardFolioPocketCreditLimit",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        CreditLimitId = c.Long(nullable: false),
                        StandardFolioPocketId = c.Long(nullable: false),
                        Amount = c.Decimal(precision: 18, scale: 2),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dict.CreditLimit", t => t.CreditLimitId)
                .ForeignKey("dict.StandardFolioPocket", t => t.StandardFolioPocketId)
                .Index(t => t.CreditLimitId)
                .Index(t => t.StandardFolioPocketId);
            
            CreateTable(
                "dict.ServiceItemPointOfSale",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        ServiceItemId = c.Long(nullable: false),
                        PointOfSaleId = c.Long(nullable: false),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        DateLogged = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        DateModified = c.DateTime(nullable: false),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dict.PointOfSale", t => t.PointOfSaleId)
                .ForeignKey("dict.ServiceItem", t => t.ServiceItemId)
                .Index(t => t.ServiceItemId)
                .Index(t => t.PointOfSaleId)
                .Index(t => t.CreatedUserId)
                .Index(t => t.ModifiedUserId);
            
            CreateTable(
                "dict.PointOfSale",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 255),
                        StandardFolioPocketId = c.String(nullable: false, maxLength: 8),
                        PropertyId = c.Long(nullable: false),
                        Status = c.String(maxLength: 8),
                        DateCreated = c.DateTime(),
                        IsDeleted = c.Boolean(nullable: false),
                        RowNumber = c.Single(nullable: false),
                        IsReadOnly = c.Boolean(nullable: false),
                        Guid = c.String(maxLength: 10),
                        Hash = c.String(),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        DateLogged = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        DateModified = c.DateTime(nullable: false),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dict.Property", t => t.PropertyId)
                .Index(t => t.PropertyId)
                .Index(t => t.CreatedUserId)
                .Index(t => t.ModifiedUserId);
            
            CreateTable(
                "dbo.ServiceItemReleaseFact",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        ReservationTimelineServiceItemId = c.Long(nullable: false),
                        Date = c.DateTime(nullable: false),
                        PointOfSaleId = c.Long(nullable: false),
                        Amount = c.Decimal(nullable: false, precision: 18, scale: 2),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        DateLogged = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        DateModified = c.DateTime(nullable: false),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dict.PointOfSale", t => t.PointOfSaleId)
                .ForeignKey("dbo.ReservationTimelineServiceItem", t => t.ReservationTimelineServiceItemId)
                .Index(t => t.ReservationTimelineServiceItemId)
                .Index(t => t.PointOfSaleId)
                .Index(t => t.CreatedUserId)
                .Index(t => t.ModifiedUserId);
            
            AddColumn("dbo.Folio", "CreditLimitId", c => c.Long());
            AddColumn("dbo.Folio", "CreditLimitAmount", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("dbo.FolioPocket", "CreditLimitAmount", c => c.Decimal(precision: 18, scale: 2));
            CreateIndex("dbo.Folio", "CreditLimitId");
            AddForeignKey("dbo.Folio", "CreditLimitId", "dict.CreditLimit", "Id");
            DropColumn("dbo.Folio", "IsCreditPostAllowed");
        }
        
        public override void Down()
        {
            AddColumn("dbo.Folio", "IsCreditPostAllowed", c => c.Boolean(nullable: false));
            DropForeignKey("dbo.ServiceItemReleaseFact", "ReservationTimelineServiceItemId", "dbo.ReservationTimelineServiceItem");
            DropForeignKey("dbo.ServiceItemReleaseFact", "PointOfSaleId", "dict.PointOfSale");
            DropForeignKey("dbo.ServiceItemReleaseFact", "ModifiedUserId", "security.User");
            DropForeignKey("dbo.ServiceItemReleaseFact", "CreatedUserId", "security.User");
            DropForeignKey("dict.ServiceItemPointOfSale", "ServiceItemId", "dict.ServiceItem");
            DropForeignKey("dict.ServiceItemPointOfSale", "PointOfSaleId", "dict.PointOfSale");
            DropForeignKey("dict.PointOfSale", "PropertyId", "dict.Property");
            DropForeignKey("dict.PointOfSale", "ModifiedUserId", "security.User");
            DropForeignKey("dict.PointOfSale", "CreatedUserId", "security.User");
            DropForeignKey("dict.ServiceItemPointOfSale", "ModifiedUserId", "security.User");
            DropForeignKey("dict.ServiceItemPointOfSale", "CreatedUserId", "security.User");
            DropForeignKey("dbo.Folio", "CreditLimitId", "dict.CreditLimit");
            DropForeignKey("dict.CreditLimit", "PropertyId", "dict.Property");
            DropForeignKey("dict.StandardFolioPocketCreditLimit", "StandardFolioPocketId", "dict.StandardFolioPocket");
            DropForeignKey("dict.StandardFolioPocketCreditLimit", "CreditLimitId", "dict.CreditLimit");
            DropForeignKey("dict.CreditLimit", "ModifiedUserId", "security.User");
            DropForeignKey("dict.CreditLimit", "CreatedUserId", "security.User");
            DropIndex("dbo.ServiceItemReleaseFact", new[] { "ModifiedUserId" });
            DropIndex("dbo.ServiceItemReleaseFact", new[] { "CreatedUserId" });
            DropIndex("dbo.ServiceItemReleaseFact", new[] { "PointOfSaleId" });
            DropIndex("dbo.ServiceItemReleaseFact", new[] { "ReservationTimelineServiceItemId" });
            DropIndex("dict.PointOfSale", new[] { "ModifiedUserId" });
            DropIndex("dict.PointOfSale", new[] { "CreatedUserId" });
            DropIndex("dict.PointOfSale", new[] { "PropertyId" });
            DropIndex("dict.ServiceItemPointOfSale", new[] { "ModifiedUserId" });
            DropIndex("dict.ServiceItemPointOfSale", new[] { "CreatedUserId" });
            DropIndex("dict.ServiceItemPointOfSale", new[] { "PointOfSaleId" });
            DropIndex("dict.ServiceItemPointOfSale", new[] { "ServiceItemId" });
            DropIndex("dict.StandardFolioPocketCreditLimit", new[] { "StandardFolioPocketId" });
            DropIndex("dict.StandardFolioPocketCreditLimit", new[] { "CreditLimitId" });
            DropIndex("dict.CreditLimit", new[] { "ModifiedUserId" });
            DropIndex("dict.CreditLimit", new[] { "CreatedUserId" });
            DropIndex("dict.CreditLimit", new[] { "PropertyId" });
            DropIndex("dbo.Folio", new[] { "CreditLimitId" });
            DropColumn("dbo.FolioPocket", "CreditLimitAmount");
            DropColumn("dbo.Folio", "CreditLimitAmount");
            DropColumn("dbo.Folio", "CreditLimitId");
            DropTable("dbo.ServiceItemReleaseFact");
            DropTable("dict.PointOfSale");
            DropTable("dict.ServiceItemPointOfSale");
            DropTable("dict.StandardFolioPocketCreditLimit");
            DropTable("dict.CreditLimit");
        }
    }
}
