/*
 * Adds a nullable CurrencyExchangeDate column to dbo.Folio, then fills it for existing folios from
 * their reservations; Down drops the column again.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class FolioAddCurrencyExchangeDate : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Folio", "CurrencyExchangeDate", c => c.DateTime());
            // Mode 0 takes the reservation's created date and mode 1 its arrival date; any other
            // mode, or a folio with no matching reservation, stays NULL.
            Sql(@"
        UPDATE dbo.Folio
		SET CurrencyExchangeDate = ld.dt
		FROM dbo.Folio as fol
		JOIN (
		SELECT 
			FolioId, 
			CASE
				WHEN (CurrencyConvertionMode = 0) THEN res.CreatedDate
				WHEN (CurrencyConvertionMode = 1) THEN ArrivalDate
			END as dt
		FROM dbo.Reservation as res
		JOIN dict.Property as pr ON res.PropertyId = pr.Id) as ld
		ON fol.Id = ld.FolioId
");
        }
        
        public override void Down()
        {
            DropColumn("dbo.Folio", "CurrencyExchangeDate");
        }
    }
}
