/*
 * Flattens a group booking agent's commission and account details into plain properties for
 * printing. The constructor reads the commission and the account separately, so each group of
 * properties stays null when its source is null. The currency code is also looked up only when the
 * commission has a currency id.
 */
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.PrintableDtos;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.BookingModule.Groups.Booking
{
	public class PrintableGroupBookingAgentDto
	{
		public PrintableGroupBookingAgentDto(IDictionaryRegistry dictionaries, GroupBookingAgent groupBookingAgent)
		{
			var comission = groupBookingAgent.CompanyComission;
			if (comission != null)
			{
				AgentComissionName = comission.Name;
				AgentComissionAmount = comission.Amount;
				// The discount units value is stored as its ToString text, so the printed form
				// follows whatever that type returns.
				AgentComissionUnits = comission.DiscountUnits.ToString();
				if (comission.CurrencyId.HasValue)
					AgentComissionCurrencyCode = dictionaries.GetDto<Currency>(comission.CurrencyId)?.Code;
			}

			// Account fields are copied as they are, with no formatting or fallbacks.
			var comp = groupBookingAgent.Account;
			if (comp != null)
			{
				AgentCompanyGenericNo = comp.GenericNo;
				AgentCompanyName = comp.Name;
				AgentCompanyNameOnFolio = comp.NameOnFolio;
				AgentCompanyTaxIdentificationNumber = comp.TaxIdentificationNumber;
				AgentCompanyPostAddress = comp.PostAddress;
				AgentCompanyLegalAddress = comp.LegalAddress;
				AgentCompanyContractNumber = comp.ContractNumber;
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
