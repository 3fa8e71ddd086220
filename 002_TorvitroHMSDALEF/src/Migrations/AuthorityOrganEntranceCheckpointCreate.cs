namespace Torvitro.HMS.DAL.EF.Migrations {
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Resources;
    using System.Text;

    using CsvHelper;
    using CsvHelper.Configuration;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AuthorityOrganEntranceCheckpointCreate : DbMigration, IMigrationMetadata {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AuthorityOrganEntranceCheckpointCreate));
        
        string IMigrationMetadata.Id {
            get { return "201802021326534_AuthorityOrgan-EntranceCheckpoint-Create"; }
        }
        
        string IMigrationMetadata.Source {
            get { return null; }
        }
        
        string IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up() {
            CreateTable(
                "dict.AuthorityOrgan",
                c => new {
                    Id = c.Long(nullable: false, identity: true),
                    Name = c.String(),
                    AuthorityOrganCode = c.String(),
                    AuthorityId = c.Long(nullable: false),
                    RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                    CreatedDate = c.DateTime(nullable: false),
                    CreatedUserId = c.Long(),
                    ModifiedDate = c.DateTime(nullable: false),
                    ModifiedUserId = c.Long(),
                })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .Index(t => t.CreatedUserId)
                .Index(t => t.ModifiedUserId);
            
            CreateTable(
                "dict.EntranceCheckpoint",
                c => new {
                    Id = c.Long(nullable: false, identity: true),
                    Name = c.String(),
                    EntranceCheckpointCode = c.String(),
                    EntranceCheckpointId = c.Long(nullable: false),
                    RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                    CreatedDate = c.DateTime(nullable: false),
                    CreatedUserId = c.Long(),
                    ModifiedDate = c.DateTime(nullable: false),
                    ModifiedUserId = c.Long(),
                })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .Index(t => t.CreatedUserId)
                .Index(t => t.ModifiedUserId);
            
            AddColumn("dbo.DocumentData", "AuthorityOrganId", c => c.Long());
            AddColumn("dbo.VisaData", "EntranceCheckpointId", c => c.Long());
            SeedAuthority();
            SeedEntranceCheckpoint();
            CreateIndex("dbo.DocumentData", "AuthorityOrganId");
            CreateIndex("dbo.VisaData", "EntranceCheckpointId");
            AddForeignKey("dbo.DocumentData", "AuthorityOrganId", "dict.AuthorityOrgan", "Id");
            AddForeignKey("dbo.VisaData", "EntranceCheckpointId", "dict.EntranceCheckpoint", "Id");

            Sql("UPDATE dbo.VisaData SET Notes=CONCAT(Notes, N' КПП въезда: ', CrossBoard) where CrossBoard is not NULL");
            Sql($"UPDATE dbo.VisaData SET EntranceCheckpointId = (SELECT top 1 e.id FROM dict.EntranceCheckpoint e WHERE e.[Name] = CrossBoard)");
            Sql("UPDATE dbo.GuestInfoBase SET Notes=CONCAT(Notes, N' Код департамента: ', DepartmentCode) from dbo.GuestInfoBase gib LEFT join DocumentData dd on dd.Id=gib.DocumentDataId where DepartmentCode is not NULL");
            Sql($"UPDATE dbo.DocumentData SET AuthorityOrganId = (SELECT top 1 a.id FROM dict.AuthorityOrgan a WHERE REPLACE(a.[AuthorityOrganCode],'-','') = REPLACE(LTRIM(RTRIM(DepartmentCode)),'-','')) where DepartmentCode is not NULL");
            DropColumn("dbo.DocumentData", "DepartmentCode");
            DropColumn("dbo.VisaData", "CrossBoard");
        }
        
        public override void Down() {
            AddColumn("dbo.VisaData", "CrossBoard", c => c.String());
            AddColumn("dbo.DocumentData", "DepartmentCode", c => c.String());
            DropForeignKey("dbo.VisaData", "EntranceCheckpointId", "dict.EntranceCheckpoint");
            DropForeignKey("dict.EntranceCheckpoint", "ModifiedUserId", "security.User");
            DropForeignKey("dict.EntranceCheckpoint", "CreatedUserId", "security.User");
            DropForeignKey("dbo.DocumentData", "AuthorityOrganId", "dict.AuthorityOrgan");
            DropForeignKey("dict.AuthorityOrgan", "ModifiedUserId", "security.User");
            DropForeignKey("dict.AuthorityOrgan", "CreatedUserId", "security.User");
            DropIndex("dict.EntranceCheckpoint", new[] { "ModifiedUserId" });
            DropIndex("dict.EntranceCheckpoint", new[] { "CreatedUserId" });
            DropIndex("dbo.VisaData", new[] { "EntranceCheckpointId" });
            DropIndex("dict.AuthorityOrgan", new[] { "ModifiedUserId" });
            DropIndex("dict.AuthorityOrgan", new[] { "CreatedUserId" });
            DropIndex("dbo.DocumentData", new[] { "AuthorityOrganId" });
            DropColumn("dbo.VisaData", "EntranceCheckpointId");
            DropColumn("dbo.DocumentData", "AuthorityOrganId");
            DropTable("dict.EntranceCheckpoint");
            DropTable("dict.AuthorityOrgan");
        }

        private void SeedAuthority()
        {
            var records = GetFmsRecords("Torvitro.HMS.DAL.EF.dict_officialorgan_fms.csv");
            var sb = new StringBuilder();
            foreach (var record in records)
            {
                sb.Append($"INSERT INTO dict.AuthorityOrgan(NAME, AuthorityOrganCode, AuthorityId, CreatedDate, CreatedUserId, ModifiedDate, ModifiedUserId) VALUES(N'{record.Name?.Replace("'", "''")}', N'{record.Code?.Replace("'", "''")}', {record.Id}, GETDATE(), NULL, GETDATE(), NULL);{Environment.NewLine}");
            }
            Sql(sb.ToString());
        }

        private void SeedEntranceCheckpoint()
        {
            var records = GetFmsRecords("Torvitro.HMS.DAL.EF.dict_officialorgan_kpp.csv");
            var sb = new StringBuilder();
            foreach (var record in records)
            {
                sb.Append($"INSERT INTO dict.EntranceCheckpoint(NAME, EntranceCheckpointCode, EntranceCheckpointId, CreatedDate, CreatedUserId, ModifiedDate, ModifiedUserId) VALUES(N'{record.Name?.Replace("'", "''")}', N'{record.Code?.Replace("'", "''")}', {record.Id}, GETDATE(), NULL, GETDATE(), NULL);{Environment.NewLine}");
            }
            Sql(sb.ToString());
        }

        private static IEnumerable<FmsDictionaryCsvRecord> GetFmsRecords(string path)
        {
            var config = new CsvHelper.Configuration.Configuration { Delimiter = ";" };
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(path))
            using (var reader = new StreamReader((stream != null)
                  ? stream
                  : throw new Exception($"Не найден файл {path}")))
            {
                var csv = new CsvReader(reader, config);
                csv.Configuration.RegisterClassMap<FmsDictionaryCsvRecordClassMap>();
                return csv.GetRecords<FmsDictionaryCsvRecord>().ToList();
            }
        }

        public class FmsDictionaryCsvRecord
        {
            public long Id { get; set; }
            public string Name { get; set; }
            public string Code { get; set; }
            public string EndDate { get; set; }
        }

        public class FmsDictionaryCsvRecordClassMap : ClassMap<FmsDictionaryCsvRecord>
        {
            public FmsDictionaryCsvRecordClassMap()
            {
                Map(m => m.Id, true).Name("ID");
                Map(m => m.Name, true).Name("NAME");
                Map(m => m.Code, true).Name("CODE");
                Map(m => m.EndDate, true).Name("END_DATE");
            }
        }
    }
}
