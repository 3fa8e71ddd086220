namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    /// <summary>
    /// Перемещение страны рождения из строки в справочник
    /// </summary>
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class CitizenshipBirthCountryToCountryDict : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.GuestInfoBase", "CitizenshipCountryId", c => c.Long());
            AddColumn("dbo.GuestInfoBase", "BirthCountryId", c => c.Long());
            AddColumn("dict.Country", "FullName", c => c.String());
            AddColumn("dict.Country", "Alfa2", c => c.String());
            AddColumn("dict.Country", "Alfa3", c => c.String());
            AddColumn("dict.Country", "NumericalCode", c => c.String());
            CreateIndex("dbo.GuestInfoBase", "CitizenshipCountryId");
            CreateIndex("dbo.GuestInfoBase", "BirthCountryId");
            AddForeignKey("dbo.GuestInfoBase", "CitizenshipCountryId", "dict.Country", "Id");
            AddForeignKey("dbo.GuestInfoBase", "BirthCountryId", "dict.Country", "Id");
            Sql(
                @"UPDATE dbo.GuestInfoBase
SET Notes = CASE 
		WHEN (
				SELECT COUNT(*)
				FROM dict.Country c
				WHERE c.[Name] = BirthCountry
					AND c.IsActive = 1
					AND c.DeletedDate IS NULL
				) = 0
			AND BirthCountry IS NOT NULL
			THEN CONCAT (
					Notes
					,N'Место рождения: '
					,BirthCountry
					)
		ELSE Notes
		END
	,BirthCountryId = (
		SELECT Min(c.id)
		FROM dict.Country c
		WHERE c.[Name] = BirthCountry
			AND c.IsActive = 1
			AND c.DeletedDate IS NULL)");
            DropColumn("dbo.GuestInfoBase", "BirthCountry");
        }
        
        public override void Down()
        {
            AddColumn("dbo.GuestInfoBase", "BirthCountry", c => c.String());
            DropForeignKey("dbo.GuestInfoBase", "BirthCountryId", "dict.Country");
            DropForeignKey("dbo.GuestInfoBase", "CitizenshipCountryId", "dict.Country");
            DropIndex("dbo.GuestInfoBase", new[] { "BirthCountryId" });
            DropIndex("dbo.GuestInfoBase", new[] { "CitizenshipCountryId" });
            DropColumn("dict.Country", "NumericalCode");
            DropColumn("dict.Country", "Alfa3");
            DropColumn("dict.Country", "Alfa2");
            DropColumn("dict.Country", "FullName");
            DropColumn("dbo.GuestInfoBase", "BirthCountryId");
            DropColumn("dbo.GuestInfoBase", "CitizenshipCountryId");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201703270936029_Citizenship-BirthCountry-ToCountryDict"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly ResourceManager Resources = new ResourceManager(typeof(CitizenshipBirthCountryToCountryDict));
    }
}
