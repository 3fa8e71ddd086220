namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.1-30610")]
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "dbo.CacheSV",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Sucursal_Id = c.String(nullable: false, maxLength: 64),
                        Version = c.String(nullable: false, maxLength: 8),
                        Key = c.Long(nullable: false),
                        ServiciosJSON = c.String(maxLength: 8),
                        CreatedAt = c.DateTime(),
                        Cache = c.Boolean(nullable: false),
                        DoubleService = c.Single(nullable: false),
                        IsChild = c.Boolean(nullable: false),
                        AgendaId = c.String(maxLength: 10),
                        C1000_C2000 = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        FechaHoraInicio = c.DateTime(nullable: false),
                        FechaHoraFin = c.DateTime(nullable: false),
                        BloqueoPadreId = c.Long(),
                        AgendaBloqueoPadreId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t.Sucursal_Id)
                .Index(t => t.Version);
            
            CreateTable(
                "dbo.Version",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Sucursal_Id = c.String(nullable: false, maxLength: 64),
                        Version = c.String(nullable: false, maxLength: 8),
                        CreatedAt = c.Long(nullable: false),
                        SinCargo = c.String(maxLength: 8),
                        UULastMod = c.DateTime(),
                        Actives = c.Boolean(nullable: false),
                        DoubleService = c.Single(nullable: false),
                        Valid = c.Boolean(nullable: false),
                        AgendaId = c.String(maxLength: 10),
                        C1000_C2000 = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        FechaHoraInicio = c.DateTime(nullable: false),
                        FechaHoraFin = c.DateTime(nullable: false),
                        BloqueoPadreId = c.Long(),
                        AgendaBloqueoPadreId = c.Long(),
                    })
                .PrimaryKey(t => t.Sucursal_Id, name: "PK_dbo.Version");
            
            CreateTable(
                "dbo.Terapeuta",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Sucursal_Id = c.Long(nullable: false),
                        Terapeuta = c.Long(nullable: false),
                        Activo = c.Boolean(nullable: false),
                        TerapeutaName = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        FechaHoraInicio = c.DateTime(nullable: false),
                        FechaHoraFin = c.DateTime(nullable: false),
                        AgendaBloqueoPadreId = c.Long(),
                        AgendaBloqueoHijoId = c.Long(),
                    })
                .PrimaryKey(t => t.Id, name: "PK_dbo.Terapeuta");
            
            CreateTable(
                "dbo.TerapeutaServicio",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        TerapeutaId = c.Long(),
                        ServicioId = c.Long(),
                        Activo = c.Boolean(nullable: false),
                        Precio = c.Decimal(precision: 18, scale: 2),
                        Duracion = c.Int(nullable: false),
                        Comision = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Descripcion = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        FechaHoraInicio = c.DateTime(nullable: false),
                        FechaHoraFin = c.DateTime(nullable: false),
                        BloqueoPadreId = c.Long(),
                        AgendaBloqueoPadreId = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.TerapeutaHorario",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        TerapeutaId = c.Long(nullable: false),
                        HoraInicio = c.Int(nullable: false),
                        HoraFin = c.Int(nullable: false),
                        Descripcion = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        FechaHoraInicio = c.DateTime(nullable: false),
                        FechaHoraFin = c.DateTime(nullable: false),
                        BloqueoPadreId = c.Long(),
                        AgendaBloqueoPadreId = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.Parametro",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        SucursalId = c.Long(nullable: false),
                        Valor = c.String(nullable: false),
                        Activo = c.Boolean(nullable: false),
                        Visible = c.Boolean(nullable: false),
                        ParametroPadreId = c.Long(),
                        Descripcion = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        FechaHoraInicio = c.DateTime(nullable: false),
                        FechaHoraFin = c.DateTime(nullable: false),
                        BloqueoPadreId = c.Long(),
                        AgendaBloqueoPadreId = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
        }
        
        public override void Down()
        {
            DropIndex("dbo.CacheSV", new[] { "Version" });
            DropIndex("dbo.CacheSV", new[] { "Sucursal_Id" });
            DropTable("dbo.Parametro");
            DropTable("dbo.TerapeutaHorario");
            DropTable("dbo.TerapeutaServicio");
            DropTable("dbo.Terapeuta");
            DropTable("dbo.Version");
            DropTable("dbo.CacheSV");
        }
    }
}
