using System;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Invoice;

namespace Torvitro.HMS.Desktop.Common.Accounting.PrintableForm
{
  /// <summary>
  /// Kept for existing print templates; new code is directed to the contract models named in the
  /// attribute.
  /// </summary>
  [Obsolete("Используйте модели из Torvitro.HMS.BL.Contracts.PrintableDtos")]
  public class PrintableInvoiceDto
  {
    /// <summary>
    /// Copies a snapshot of the invoice. Transactions is not filled here and stays null until it is
    /// set separately.
    /// </summary>
    public PrintableInvoiceDto(InvoiceViewModel invoice)
    {
      this.Id = invoice.Id;
      this.FolioGenericNo = invoice.Folio?.GenericNo;
      this.GenericNo = invoice.GenericNo;
      // InvoiceType and Model are read without null checks, while Folio, DateRange and Balance may
      // be null and leave their fields null.
      this.TypeCode = invoice.InvoiceType.Code;
      this.TypeName = invoice.InvoiceType.Name;
      this.IsStrict = invoice.Model.Strict;
      this.Status = invoice.Model.Status;
      this.DateFrom = invoice.DateRange?.DateTimeFrom;
      this.DateTo = invoice.DateRange?.DateTimeTo;
      // Amount comes from the balance in local currency, while CurrencyCode comes from the invoice
      // balance's currency, so the two can refer to different currencies.
      this.Amount = invoice.Model.LocalCurrencyBalance;
      this.CurrencyCode = invoice.Balance?.Currency?.Code;
      this.CreatedDate = invoice.Model.CreatedDate;
      this.ModifiedDate = invoice.Model.ModifiedDate;
      this.DeletedDate = invoice.Model.DeletedDate;
      this.BasedOnInvoiceId = invoice.BasedOnInvoiceId;
    }

    /// <summary>
    /// Идентификатор
    /// </summary>
    public Int64 Id { get; set; }

    /// <summary>
    /// Идентификатор папки
    /// </summary>
    public string FolioGenericNo { get; set; }

    /// <summary>
    /// Номер
    /// </summary>
    public string GenericNo { get; set; }

    /// <summary>
    /// Код типа счета
    /// </summary>
    public string TypeCode { get; set; }

    /// <summary>
    /// Тип счета
    /// </summary>
    public string TypeName { get; set; }

    /// <summary>
    /// Статус счета
    /// </summary>
    public string Status { get; set; }

    /// <summary>
    /// Является ли строгим порядок трансферов, попавших в счет
    /// </summary>
    public Boolean IsStrict { get; set; }

    /// <summary>
    /// Начальная дата счета
    /// </summary>
    public DateTime? DateFrom { get; set; }

    /// <summary>
    /// Конечная дата счета
    /// </summary>
    public DateTime? DateTo { get; set; }

    /// <summary>
    /// Сумма счета в валюте счета
    /// </summary>
    public decimal? Amount { get; set; }

    /// <summary>
    /// Код валюты счета
    /// </summary>
    public string CurrencyCode { get; set; }

    /// <summary>
    /// Дата создания
    /// </summary>
    public DateTime CreatedDate { get; set; }

    /// <summary>
    /// Дата модификации
    /// </summary>
    public DateTime ModifiedDate { get; set; }

    /// <summary>
    /// Дата удаления
    /// </summary>
    public DateTime? DeletedDate { get; set; }

    /// <summary>
    /// Идентификатор основного счета
    /// </summary>
    public Int64? BasedOnInvoiceId { get; set; }

    /// <summary>
    /// Проводки
    /// </summary>
    public PrintableDetailedTransactionDto[] Transactions { get; set; }
  }
}
