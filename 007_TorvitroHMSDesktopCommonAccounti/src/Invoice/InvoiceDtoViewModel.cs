/*
 * Wraps an InvoiceDto for lists, looking up the invoice type and creating user in the dictionaries
 * by id and exposing the DTO's numbers, dates and balance. The Html properties build anchor markup
 * that links to the invoice's folio. HtmlLink picks a hyperlink generator by folio type and caches
 * the result, throwing for any other type, and FolioNameHtml and FolioGenericNoHtml pass that
 * exception on.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.BL.Contracts.Invoice;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Shared;

namespace Torvitro.HMS.Desktop.Common.Accounting.Invoice
{
  public class InvoiceDtoViewModel : ContextAwareViewModel<InvoiceDto>
  {
    #region Fields
    private MoneyViewModel _balance;
    private string _htmlLink;
    #endregion

    #region Constructors
    public InvoiceDtoViewModel(InvoiceDto invoiceDto, ViewModelContext context)
        : base(context)
    {
      this.UpdateModel(invoiceDto);
    }
    #endregion

    #region Properties
    public InvoiceTypeViewModel InvoiceType
    {
      get { return Dictionaries.InvoiceType.Get(Model.InvoiceTypeId); }
    }

    public InvoiceStatus Status
    {
      // The stored status string is parsed again on every read.
      get { return InvoiceStatus.Parse(Model.Status); }
    }

    public UserViewModel User
    {
      get { return Dictionaries.User.Get(Model.CreatedUserId); }
    }

    public string FolioGenericNo
    {
      get { return Model.FolioGenericNo; }
    }

    public string FolioName
    {
      get { return Model.FolioName; }
    }

    public string GenericNo
    {
      get { return Model.GenericNo; }
    }

    public MoneyViewModel Balance
    {
      // A missing local-currency balance is shown as zero; the MoneyViewModel is created on the
      // first read and kept in _balance, which nothing here resets.
      get { return _balance ?? (_balance = new MoneyViewModel(Dictionaries, Model.LocalCurrencyBalance ?? 0.0M, Model.LocalCurrencyId)); }
    }

    public DateTime CreatedDate
    {
      get { return Model.CreatedDate; }
    }

    public DateTime? PrintedDate
    {
      get { return Model.PrintedDate; }
    }

    public string GenericNoHtml
    {
        get
        {
          // This link comes from FolioLinkFormatter rather than HtmlLink, and GenericNo is placed
          // between the tags as it is.
          string href = FolioLinkFormatter.Format(Model.FolioGenericNo, Model.FolioType);
            return "<a href='" + href + "'>" + Model.GenericNo + "</a>";
        }
    }

    public string FolioNameHtml
    {
      // The folio name is HTML-encoded before it is placed in the anchor.
      get { return "<a href='" + HtmlLink + "'>" + System.Net.WebUtility.HtmlEncode(Model.FolioName) + "</a>"; }
    }

    public string FolioGenericNoHtml
    {
      get { return "<a href='" + HtmlLink + "'>" + Model.FolioGenericNo + "</a>"; }
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public string HtmlLink
    {
      get
      {
        // A link that is already built is returned; it is built from FolioType and FolioGenericNo
        // on the first read.
        if (_htmlLink != null) return _htmlLink;

        switch (Model.FolioType)
        {
          case FolioType.GroupBooking:
            _htmlLink = HyperlinkGenerator.OpenGroupBooking(Model.FolioGenericNo);
            break;
          case FolioType.Booking:
            _htmlLink = HyperlinkGenerator.OpenBooking(Model.FolioGenericNo);
            break;
          case FolioType.Guest:
            _htmlLink = HyperlinkGenerator.OpenGuestProfile(Model.FolioGenericNo);
            break;
          case FolioType.Company:
            _htmlLink = HyperlinkGenerator.OpenCompanyProfile(Model.FolioGenericNo);
            break;
          default:
            // Any folio type other than the four handled here throws, and so does every Html
            // property that uses this link.
            throw new NotSupportedException("Cant format URL for unknown folio type: " + Model.FolioType);
        }

        return _htmlLink;
      }
    }
    #endregion
  }
}
