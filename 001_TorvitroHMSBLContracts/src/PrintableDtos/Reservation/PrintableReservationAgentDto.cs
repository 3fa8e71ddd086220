/*
 * Copies a reservation agent's commission terms and agent company details into flat string and
 * number fields for printing. Each group is filled only when its source object is present;
 * otherwise its fields stay null.
 */
namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Reservation
{
    using Torvitro.HMS.Entities;
    using Torvitro.HMS.Entities.Dictionaries;

    public class PrintableReservationAgentDto
    {
        /// <summary>
        /// Leaves every field at its default; only the other constructor fills them.
        /// </summary>
        public PrintableReservationAgentDto()
        {
        }

        public PrintableReservationAgentDto(IDictionaryRegistry dictionaries, ReservationAgent reservationAgent)
        {
            // Without a commission, the name, amount, units and currency code all stay null.
            if (reservationAgent.CompanyComission != null)
            {
                this.AgentComissionName = reservationAgent.CompanyComission.Name;
                this.AgentComissionAmount = reservationAgent.CompanyComission.Amount;
                this.AgentComissionUnits = reservationAgent.CompanyComission.DiscountUnits.ToString();
                if (reservationAgent.CompanyComission.CurrencyId.HasValue)
                {
                    // The currency is looked up only when a currency id is set, and the
                    // null-conditional leaves the code null if the registry returns no currency.
                    this.AgentComissionCurrencyCode = dictionaries.GetDto<Currency>(reservationAgent.CompanyComission.CurrencyId)?.Code;
                }
            }

            // Company fields are copied as they stand, and a missing account leaves all seven of
            // them null.
            if (reservationAgent.Account != null)
            {
                var account = reservationAgent.Account;
                this.AgentCompanyGenericNo = account.GenericNo;
                this.AgentCompanyName = account.Name;
                this.AgentCompanyNameOnFolio = account.NameOnFolio;
                this.AgentCompanyTaxIdentificationNumber = account.TaxIdentificationNumber;
                this.AgentCompanyPostAddress = account.PostAddress;
                this.AgentCompanyLegalAddress = account.LegalAddress;
                this.AgentCompanyContractNumber = account.ContractNumber;
            }
        }

        public string AgentComissionName { get; set; }

        public decimal? AgentComissionAmount { get; set; }

        public string AgentComissionUnits { get; set; }

        public string AgentComissionCurrencyCode { get; set; }

        public string AgentCompanyGenericNo { get; set; }

        public string AgentCompanyName { get; set; }

        public string AgentCompanyNameOnFolio { get; set; }

        public string AgentCompanyTaxIdentificationNumber { get; set; }

        public string AgentCompanyPostAddress { get; set; }

        public string AgentCompanyLegalAddress { get; set; }

        public string AgentCompanyContractNumber { get; set; }
    }
}
