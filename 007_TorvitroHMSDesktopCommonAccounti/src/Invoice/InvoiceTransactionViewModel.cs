/*
 * View model for one editable invoice line, backed by an InvoiceTransaction model. Setters write
 * through to the model and raise change notifications. Changing the amount, the local-currency
 * amount or the transaction code asks the folio service to recompute the included tax with the
 * folio's tax schema; the two amount setters also publish InvoiceAmountChangedEvent. A new line
 * that has a transaction code gets a default name from the first template listing that code,
 * formatted with SmartFormat against this view model.
 */
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Invoice.Events;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Prism.Events;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Torvitro.HMS.Desktop.Common.Accounting.Invoice
{
  /// <summary>
  /// Transaction of the invoice
  /// </summary>
  public sealed class InvoiceTransactionViewModel : DictionariesAwareViewModel<InvoiceTransaction>
  {
    #region Fields
    private readonly IEventAggregator _eventAggregator;
    private readonly IEnumerable<TransactionNameTemplate> _templates;
    private readonly IFolioServiceAsync _folioService;
    #endregion

    #region Constructors
    /// <summary>
    /// Order matters here. UpdateModel must run before SourceFolioId is set, because that setter
    /// writes into the model, and it overwrites any source folio the transaction carried.
    /// _templates must be set before SetNameFromTemplate reads it.
    /// </summary>
    public InvoiceTransactionViewModel(IEventAggregator eventAggregator, DictionaryRegistry dictionaryRegistry, IFolioServiceAsync folioService, InvoiceTransaction trans, FolioViewModel folio, NonStrictInvoiceEditViewModel invoice, TransactionNameTemplateBuilder templatesBuilder) : base(dictionaryRegistry)
    {
      _eventAggregator = eventAggregator;
      _folioService = folioService;
      Folio = folio;
      Invoice = invoice;
      UpdateModel(trans);
      SourceFolioId = folio.Id; 
      _templates = templatesBuilder.Templates;
      if (Model.IsNew && TransactionCode != null)
      {
        SetNameFromTemplate();
      }
    }
    #endregion

    #region Methods
    private void SetNameFromTemplate()
    {
      // The check is repeated here so the method does nothing unless the line is new and has a
      // code, whoever calls it.
      if (Model.IsNew && TransactionCode != null)
      {
        // The first matching template wins; if two templates list the same code, the one that
        // comes earlier in the builder's Templates is used.
        TransactionNameTemplate used = _templates.FirstOrDefault(t => t.IsDefaultForTransactionCodes.Contains(TransactionCode.Code));
        if (used != null)
        {
          // Placeholders in the template are resolved against this view model's properties, such
          // as Date, Count or TransactionCode.
          Name = SmartFormat.Smart.Format(used.Template, this);
        }
      }
    }
    #endregion


    #region Properties
    /// <summary>
    ///   Getter / Setter for Date
    /// </summary>
    [ChildViewModel]
    public DateTime? Date
    {
      get { return Model.Date; }
      set
      {
        Model.Date = value;
        OnPropertyChanged("Date");
      }
    }

    /// <summary>
    ///   Getter / Setter for Name
    /// </summary>
    [ChildViewModel]
    public string Name
    {
      get { return Model.Name; }
      set
      {
        if (Model.Name == value) return;
        Model.Name = value;
        OnPropertyChanged("Name");
      }
    }


    /// <summary>
    ///   Getter / Setter for Count
    /// </summary>
    [ChildViewModel]
    public decimal Count
    {
      get { return Model.Count; }
      set
      {
        if (Model.Count == value) return;
        Model.Count = value;
        OnPropertyChanged("Count");
      }
    }

    /// <summary>
    ///   Getter / Setter for Amount
    /// </summary>
    [ChildViewModel]
    public decimal Amount
    {
      get { return Model.Amount; }
      set
      {
        if (Model.Amount == value) return;

        Model.Amount = value;

        OnPropertyChanged("Amount");
        // The payload is always 0.0M, so listeners get only the signal that an amount changed.
        _eventAggregator.GetEvent<InvoiceAmountChangedEvent>().Publish(0.0M);
        UpdateTaxAmount();
      }
    }

    /// <summary>
    ///   Getter / Setter for Local Currency Amount
    /// </summary>
    [ChildViewModel]
    public decimal LocalCurrencyAmount
    {
      get { return Model.LocalCurrencyAmount; }
      set
      {
        if (Model.LocalCurrencyAmount == value) return;

        Model.LocalCurrencyAmount = value;

        OnPropertyChanged("LocalCurrencyAmount");
        _eventAggregator.GetEvent<InvoiceAmountChangedEvent>().Publish(0.0M);
        UpdateTaxAmount();
      }
    }

    private void UpdateTaxAmount()
    {
      // Without a transaction code no tax is calculated, and IncludedTaxAmount keeps its previous
      // value.
      if (TransactionCode != null)
      {
        // This is a synchronous service call made from inside the property setters; only
        // IncludedTaxAmount is taken from the returned transaction.
        InvoiceTransaction result = _folioService.CalculateTaxForTransaction(new CalculateTransactionTaxRequest {Transaction = Model, FolioTaxSchemaId = Folio.Model.TaxSchemaId});
        IncludedTaxAmount = result.IncludedTaxAmount;
      }
    }

    /// <summary>
    ///   The Folio on which this Invoice is based on
    /// </summary>
    [ChildViewModel(TrackInChangesAndErrorTracker = false)]
    public FolioViewModel Folio { get; }

    /// <summary>
    ///   Getter for Invoice
    /// </summary>
    [ChildViewModel(TrackInChangesAndErrorTracker = false)]
    public InvoiceEditViewModel Invoice { get; }


    /// <summary>
    ///   Getter / Setter for Included Tax amount
    /// </summary>
    [ChildViewModel]
    public decimal IncludedTaxAmount
    {
      get { return Model.IncludedTaxAmount; }
      set
      {
        if (Model.IncludedTaxAmount == value) return;

        Model.IncludedTaxAmount = value;

        OnPropertyChanged("IncludedTaxAmount");
      }
    }
    
    [UiAspect]  
    public IEnumerable<string> Templates
    {
      get
      {
        // Every read formats all templates again against the current values of this line.
        return _templates.Select(t => SmartFormat.Smart.Format(t.Template,this));
      }
    }

    [ChildViewModel]
    public TransactionCodeViewModel TransactionCode
    {
      get { return Dictionaries.TransactionCode.Get(Model.TransactionCodeId); }
      set
      {
        // Setting a code that is already selected does nothing. Setting null always clears the id,
        // raises the change and runs the tax update, which then skips because there is no code.
        if ((value != null) && (Model.TransactionCodeId == value.Id)) return;
        Model.TransactionCodeId = value?.Model.Id;
        OnPropertyChanged("TransactionCode");
        UpdateTaxAmount();
      }
    }

    [UiAspect]
    public long? SourceFolioId
    {
      get { return Model.SourceFolioId; }
      set
      {
        if (Model.SourceFolioId == value) return;
        Model.SourceFolioId = value;
        OnPropertyChanged("SourceFolioId");
      }
    }

    public DateTime CreatedDate
    {
      get { return Model.CreatedDate; }
    }

    public DateTime ModifiedDate
    {
      get { return Model.ModifiedDate; }
    }
    #endregion
  }
}
