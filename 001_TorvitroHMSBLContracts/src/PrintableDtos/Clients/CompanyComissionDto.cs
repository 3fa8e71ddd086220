/*
 * Flattens a company commission entity into a print-ready object. The amount, name and default
 * flag are copied directly. The currency code and name are resolved through the dictionary
 * registry. The attached company profile's number, names, tax number, addresses and contract
 * number are copied under AgentCompany-prefixed properties. When the currency id or the profile is
 * absent, the matching properties stay null.
 */
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Clients
{
    public class CompanyComissionDto
    {
        public CompanyComissionDto(CompanyComission companyComission, IDictionaryRegistry dictionaries)
        {
            Amount = companyComission.Amount;
            Name = companyComission.Name;
            IsDefault = companyComission.IsDefault;

            // The currency lookup runs only when an id is set. The null-conditional reads leave
            // CurrencyCode and CurrencyName null if the registry returns no currency for that id.
            if (companyComission.CurrencyId != null)
            {
                var dbCurrency = dictionaries.GetById<Currency>(companyComission.CurrencyId.Value);
                CurrencyCode = dbCurrency?.Code;
                CurrencyName = dbCurrency?.Name;
            }

            // Without a profile, every AgentCompany property keeps its default of null.
            if (companyComission.CompanyProfile != null)
            {
                var dbAgentProfile = companyComission.CompanyProfile;
                AgentCompanyGenericNo = dbAgentProfile.GenericNo;
                AgentCompanyName = dbAgentProfile.Name;
                AgentCompanyNameOnFolio = dbAgentProfile.NameOnFolio;
                AgentCompanyTaxIdentificationNumber = dbAgentProfile.TaxIdentificationNumber;
                AgentCompanyPostAddress = dbAgentProfile.PostAddress;
                AgentCompanyLegalAddress = dbAgentProfile.LegalAddress;
                AgentCompanyContractNumber = dbAgentProfile.ContractNumber;
            }
        }

        public decimal Amount { get; private set; }
        public string Name { get; private set; }
        public bool IsDefault { get; private set; }
        public string CurrencyCode { get; private set; }
        public string CurrencyName { get; private set; }

        /// <summary>
        /// Unlike the commission properties above, these have public setters, so callers can
        /// overwrite the agent details after construction.
        /// </summary>
        public string AgentCompanyGenericNo { get; set; }
        public string AgentCompanyName { get; set; }
        public string AgentCompanyNameOnFolio { get; set; }
        public string AgentCompanyTaxIdentificationNumber { get; set; }
        public string AgentCompanyPostAddress { get; set; }
        public string AgentCompanyLegalAddress { get; set; }
        public string AgentCompanyContractNumber { get; set; }
    }
}
