/*
 * Flattens a CompanyProfile into string properties for printed documents, adding custom field
 * values and commission lines that are resolved through an IDictionaryRegistry. The public
 * constructor first copies each scalar field directly. It then maps CustomFieldValues to
 * CustomFieldDto entries by looking up each field's CustomField configuration, and wraps each
 * commission in a CompanyComissionDto built from the same registry. A null collection leaves the
 * matching array null.
 */
using System.Linq;
using Torvitro.HMS.BL.Contracts.Events;
using Torvitro.HMS.BL.Contracts.PrintableDtos.Shared;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Clients
{
	public class PrintableCompanyDto
	{
		/// <summary>
		/// A private parameterless constructor, so outside code can create instances only from a
		/// profile, although every property stays publicly settable.
		/// </summary>
		private PrintableCompanyDto()
		{
		}

		/// <summary>
		/// Neither argument is checked. A null company fails at the first property read, and the
		/// registry is only used when custom fields or commissions are present.
		/// </summary>
		public PrintableCompanyDto(IDictionaryRegistry dictionaries, Entities.CompanyProfile company)
		{
			CompanyName = company.Name;
			CompanyGenericNo = company.GenericNo;
			CompanyNameOnFolio = company.NameOnFolio;
			CompanyPostAddress = company.PostAddress;
			CompanyLegalAddress = company.LegalAddress;
			CompanyActualAddress = company.ActualAddress;
			CompanyContractNumber = company.ContractNumber;
			CompanyPhone = company.Phone;
			CompanyEmail = company.Email;
			CompanyFax = company.Fax;
			CompanyNotes = company.Notes;
			CompanyTaxIdentificationNumber = company.TaxIdentificationNumber;
			CompanyKpp = company.Kpp;
			CompanyOgrn = company.Ogrn;
			CompanyOkpo = company.Okpo;
			CompanyOkved = company.Okved;
			CompanyBankName = company.BankName;
			CompanyBankBic = company.BankBic;
			CompanyPaymentAccount = company.PaymentAccount;
			CompanyCorrespondentAccount = company.CorrespondentAccount;
			CompanyAuthDocumentBase = company.AuthDocumentBase;
			CompanyAuthorizedRepresentative = company.AuthorizedRepresentative;
			CompanyAuthorizedRepresentativePosition = company.AuthorizedRepresentativePosition;
			CompanyAuthorizedRepresentativePowerOfAttorney = company.AuthorizedRepresentativePowerOfAttorney;

			if (company.CustomFieldValues != null)
			{
				CustomFields = company.CustomFieldValues.Select(
					cf =>
					{
						// conf is used below without a null check, so every CustomFieldId must
						// resolve in the registry.
						var conf = dictionaries.GetById<CustomField>(cf.CustomFieldId);
						// The dictionary value is searched only within this field's own
						// CustomValues list, not looked up in the registry by id. No selected id,
						// a null list or no match gives null, and ValueCode is then null too.
						var customDictionaryValue = cf.CustomDictionaryValueId.HasValue
							? conf.CustomValues?.FirstOrDefault(cv => cv.Id == cf.CustomDictionaryValueId)
							: null;

						// Value is the string form of GetValueBasedOnFieldType for this config and
						// chosen dictionary value, and a null result stays null.
						return new CustomFieldDto
						{
							Code = conf.Code,
							Value = cf.GetValueBasedOnFieldType(conf, customDictionaryValue)?.ToString(),
							ValueCode = customDictionaryValue?.Code
						};
					}).ToArray();
			}

			// An empty commission collection is treated like null, so CompanyComissions stays null
			// rather than becoming an empty array. An empty CustomFieldValues list, by contrast,
			// yields an empty CustomFields array.
			if (company.CompanyComissions?.Any()==true)
			{
				// Each commission maps one-to-one to a DTO, and Select keeps the source order.
				CompanyComissions = company.CompanyComissions.Select(cc =>
				{
					var customerComission = new CompanyComissionDto(cc, dictionaries);
					return customerComission;
				}).ToArray();
			}
		}

		public string CompanyName { get; set; }

		public string CompanyGenericNo { get; set; }

		public string CompanyNameOnFolio { get; set; }

		public string CompanyActualAddress { get; set; }

		public string CompanyPostAddress { get; set; }

		public string CompanyLegalAddress { get; set; }

		public string CompanyContractNumber { get; set; }

		public string CompanyPhone { get; set; }

		public string CompanyEmail { get; set; }

		public string CompanyFax { get; set; }

		public string CompanyNotes { get; set; }

		public string CompanyTaxIdentificationNumber { get; set; }

		public string CompanyKpp { get; set; }

		public string CompanyOgrn { get; set; }

		public string CompanyOkpo { get; set; }

		public string CompanyOkved { get; set; }

		public string CompanyBankName { get; set; }

		public string CompanyBankBic { get; set; }

		public string CompanyPaymentAccount { get; set; }

		public string CompanyCorrespondentAccount { get; set; }

		public string CompanyAuthDocumentBase { get; set; }

		public string CompanyAuthorizedRepresentative { get; set; }

		public string CompanyAuthorizedRepresentativePosition { get; set; }

		public string CompanyAuthorizedRepresentativePowerOfAttorney { get; set; }

		public CustomFieldDto[] CustomFields { get; set; }

		public CompanyComissionDto[] CompanyComissions { get; set; }
	}
}
