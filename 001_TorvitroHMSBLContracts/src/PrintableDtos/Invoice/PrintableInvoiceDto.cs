/*
 * Builds a print-ready copy of an invoice: scalar fields are copied from the invoice entity, and
 * the invoice type and currency are resolved to codes and names through the dictionary registry.
 * Transaction lines come from one of two collections, depending on the invoice's Strict flag.
 */
using System;
using System.Linq;

using Torvitro.HMS.BL.Contracts.PrintableDtos.Folio;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Invoice
{
	public class PrintableInvoiceDto
	{
		public long Id { get; set; }

		public string GenericNo { get; set; }

		public string TypeCode { get; set; }

		public string TypeName { get; set; }

		public string Status { get; set; }

		public bool IsStrict { get; set; }

		public DateTime? DateFrom { get; set; }

		public DateTime? DateTo { get; set; }

		public decimal? Amount { get; set; }
		
		public string CurrencyCode { get; set; }

		public DateTime CreatedDate { get; set; }

		public DateTime ModifiedDate { get; set; }

		public DateTime? DeletedDate { get; set; }

		public long? BasedOnInvoiceId { get; set; }

		public PrintableTransactionDto[] Transactions { get; set; }

		/// <summary>
		/// Both arguments are dereferenced, so neither may be null. An unknown invoice type leaves
		/// TypeCode and TypeName null. A missing CurrencyId is looked up as 0, and CurrencyCode
		/// stays null when that lookup returns nothing.
		/// </summary>
		public static PrintableInvoiceDto Map(IDictionaryRegistry dictionaries, Entities.Invoice invoice)
		{
			var invoiceType = dictionaries.GetById<Entities.Dictionaries.InvoiceType>(invoice.InvoiceTypeId);

			var printableInvoice = new PrintableInvoiceDto
			{
				Id = invoice.Id,
				GenericNo = invoice.GenericNo,
				TypeCode = invoiceType?.Code,
				TypeName = invoiceType?.Name,
				IsStrict = invoice.Strict,
				Status = invoice.Status,
				DateFrom = invoice.DateRange?.DateTimeFrom,
				DateTo = invoice.DateRange?.DateTimeTo,
				Amount = invoice.LocalCurrencyBalance,
				CurrencyCode = dictionaries.GetById<Entities.Dictionaries.Currency>(invoice.CurrencyId ?? 0)?.Code,
				CreatedDate = invoice.CreatedDate,
				ModifiedDate = invoice.ModifiedDate,
				DeletedDate = invoice.DeletedDate,
				BasedOnInvoiceId = invoice.BasedOnInvoiceId
			};

			// Strict invoices print their Transactions, and all others print their Items. Both are
			// wrapped in PrintableTransactionDto. A null source collection leaves Transactions
			// null rather than an empty array.
			if (invoice.Strict)
			{
				printableInvoice.Transactions = invoice.Transactions?.Select(t => new PrintableTransactionDto(dictionaries, t)).ToArray();
			}
			else
			{
				printableInvoice.Transactions = invoice.Items?.Select(t => new PrintableTransactionDto(dictionaries, t)).ToArray();
			}

			return printableInvoice;
		}
	}
}
