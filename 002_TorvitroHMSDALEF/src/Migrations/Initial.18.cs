namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.1-30610")]
    public sealed partial class Initial : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        
        public override void Up()
        {
            CreateTable(
                "dbo.CommonCode",
                c => new
                    {
                        CommonCodeId = c.Long(nullable: false, identity: true),
                        Company = c.String(nullable: false, maxLength: 64),
                        PartCode = c.String(nullable: false, maxLength: 8),
                        DetailCode = c.Long(nullable: false),
                        DetailCodeValue = c.String(maxLength: 8),
                        RegisterDate = c.DateTime(),
                        UseYn = c.Boolean(nullable: false),
                        Priority = c.Single(nullable: false),
                        Default = c.Boolean(nullable: false),
                        Remark = c.String(maxLength: 10),
                        Description = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDateTime = c.DateTime(nullable: false),
                        LastUpdatedDateTime = c.DateTime(nullable: false),
                        CreatedBy = c.Long(),
                        LastUpdatedBy = c.Long(),
                    })
                .PrimaryKey(t => t.CommonCodeId);
            
            CreateTable(
                "dbo.ChangeLog",
                c => new
                    {
                        ChangeLogId = c.Long(nullable: false, identity: true),
                        EntityId = c.Long(nullable: false),
                        EntityName = c.String(),
                        UserId = c.Long(nullable: false),
                        Action = c.String(),
                        ChangedDateTime = c.DateTime(nullable: false),
                        PropertyName = c.String(),
                        OldValue = c.String(),
                        NewValue = c.String(),
                        Version = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ChangeLogId);
            
            CreateTable(
                "dbo.LocalizedCode",
                c => new
                    {
                        LocalizedCodeId = c.Long(nullable: false, identity: true),
                        Language = c.String(),
                        Company = c.String(nullable: false, maxLength: 64),
                        PartCode = c.String(nullable: false, maxLength: 8),
                        DetailCode = c.Long(nullable: false),
                        DetailCodeValue = c.String(maxLength: 8),
                        RegisterDate = c.DateTime(),
                        UseYn = c.Boolean(nullable: false),
                        Priority = c.Single(nullable: false),
                        Default = c.Boolean(nullable: false),
                        Remark = c.String(maxLength: 10),
                        Description = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDateTime = c.DateTime(nullable: false),
                        LastUpdatedDateTime = c.DateTime(nullable: false),
                        CreatedBy = c.Long(),
                        LastUpdatedBy = c.Long(),
                    })
                .PrimaryKey(t => t.LocalizedCodeId);
            
            CreateTable(
                "dbo.ExtendedCode",
                c => new
                    {
                        ExtendedCodeId = c.Long(nullable: false, identity: true),
                        CodeType = c.Int(nullable: false),
                        Name = c.String(nullable: false),
                        IsSystem = c.Boolean(nullable: false),
                        Company = c.String(nullable: false, maxLength: 64),
                        PartCode = c.String(nullable: false, maxLength: 8),
                        DetailCode = c.Long(nullable: false),
                        DetailCodeValue = c.String(maxLength: 8),
                        RegisterDate = c.DateTime(),
                        UseYn = c.Boolean(nullable: false),
                        Priority = c.Single(nullable: false),
                        Default = c.Boolean(nullable: false),
                        Remark = c.String(maxLength: 10),
                        Description = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDateTime = c.DateTime(nullable: false),
                        LastUpdatedDateTime = c.DateTime(nullable: false),
                        CreatedBy = c.Long(),
                        LastUpdatedBy = c.Long(),
                    })
                .PrimaryKey(t => t.ExtendedCodeId);
            
            CreateTable(
                "dbo.Schedule",
                c => new
                    {
                        ScheduleId = c.Long(nullable: false, identity: true),
                        ReferenceId = c.Long(nullable: false),
                        StartDate = c.DateTime(),
                        EndDate = c.DateTime(),
                        Interval = c.Int(nullable: false),
                        Count = c.Int(nullable: false),
                        OwnerId = c.Long(nullable: false),
                        Description = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDateTime = c.DateTime(nullable: false),
                        LastUpdatedDateTime = c.DateTime(nullable: false),
                        CreatedBy = c.Long(),
                        LastUpdatedBy = c.Long(),
                    })
                .PrimaryKey(t => t.ScheduleId);
            
            CreateTable(
                "dbo.SystemProperty",
                c => new
                    {
                        SystemPropertyId = c.Long(nullable: false, identity: true),
                        Company = c.String(maxLength: 8),
                        CategoryCode = c.String(maxLength: 8),
                        DetailCode = c.String(maxLength: 8),
                        Description = c.String(maxLength: 2000),
                        Value = c.String(maxLength: 2000),
                        Count = c.Int(nullable: false),
                        OrderNo = c.Int(nullable: false),
                        UseYn = c.Boolean(nullable: false),
                        RegisterDate = c.DateTime(nullable: false),
                        Remark1 = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDateTime = c.DateTime(nullable: false),
                        LastUpdatedDateTime = c.DateTime(nullable: false),
                        CreatedBy = c.Long(),
                        LastUpdatedBy = c.Long(),
                    })
                .PrimaryKey(t => t.SystemPropertyId);
            
            CreateTable(
                "dbo.User",
                c => new
                    {
                        UserId = c.Long(nullable: false, identity: true),
                        ExpirationDate = c.DateTime(nullable: false),
                        Company = c.String(nullable: false, maxLength: 64),
                        Name = c.String(nullable: false, maxLength: 64),
                        Password = c.String(nullable: false, maxLength: 8),
                        DepartmentId = c.Long(nullable: false),
                        Email = c.String(),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDateTime = c.DateTime(nullable: false),
                        LastUpdatedDateTime = c.DateTime(nullable: false),
                        CreatedBy = c.Long(),
                        LastUpdatedBy = c.Long(),
                    })
                .PrimaryKey(t => t.UserId);
            
            CreateTable(
                "dbo.SystemRole",
                c => new
                    {
                        SystemRoleId = c.Long(nullable: false, identity: true),
                        Company = c.String(maxLength: 8),
                        RoleName = c.String(maxLength: 8),
                        RoleNo = c.String(maxLength: 8),
                        RoleType = c.String(maxLength: 10),
                        ResourceName = c.String(maxLength: 2000),
                        ResourceType = c.String(maxLength: 10),
                        Condition = c.String(maxLength: 20),
                        ResourceCondition = c.String(maxLength: 20),
                        ResourceValue = c.String(maxLength: 10),
                        HttpMethod = c.String(maxLength: 10),
                        Description = c.String(maxLength: 500),
                        UseYn = c.Boolean(nullable: false),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDateTime = c.DateTime(nullable: false),
                        LastUpdatedDateTime = c.DateTime(nullable: false),
                        CreatedBy = c.Long(),
                        LastUpdatedBy = c.Long(),
                    })
                .PrimaryKey(t => t.SystemRoleId);
            
        }
        
        public override void Down()
        {
        }
    }
}
