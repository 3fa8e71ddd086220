/*
 * Builds the commands for creating an invoice on a folio, and runs the one the user picks. The
 * Commands getter builds its list once. It keeps the active invoice types that fit the folio's
 * type and wraps each in a command that needs permissions. Running a command sends a
 * create-invoice request to the folio service inside a confirmable operation. On success
 * InvoiceCreated opens a strict or non-strict editor dialog. If that dialog is not accepted, the
 * owner's model and change flag, taken before the response was applied, are put back.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.BL.Contracts.Invoice;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Shared;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels;
using Prism.Commands;
using Quirco.Common.Mvvm.Operations;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Common.Accounting.Invoice
{
  public class CreateInvoiceViewModel : ViewModel
  {
    #region Fields
    /// <summary>
    /// Every step reads from this folio: its type, dictionaries, selected transactions, context,
    /// service and owner.
    /// </summary>
    private readonly FolioViewModel _folio;
    private ObservableCollection<NamedCommand> _commands;
    #endregion

    #region Constructors
    public CreateInvoiceViewModel(FolioViewModel folio)
    {
      _folio = folio;
    }
    #endregion

    #region Properties
    public ObservableCollection<NamedCommand> Commands
    {
      get
      {
        // The list is built on the first read and then cached, so later changes to the
        // dictionaries or to the folio status do not alter the commands.
        if (_commands == null)
        {
          _commands = new ObservableCollection<NamedCommand>();

          // Maps the folio type to the printable form kind that its invoices use; any other folio
          // type keeps Unknown.
          PrintableFormDtoType printableFormType = PrintableFormDtoType.Unknown;
          switch (_folio.Type)
          {
            case FolioType.Booking:
              printableFormType = PrintableFormDtoType.Invoice;
              break;
            case FolioType.Guest:
              printableFormType = PrintableFormDtoType.GuestInvoice;
              break;
            case FolioType.Company:
              printableFormType = PrintableFormDtoType.CompanyInvoice;
              break;
            case FolioType.GroupBooking:
              printableFormType = PrintableFormDtoType.GroupInvoice;
              break;
          }

          foreach (InvoiceTypeViewModel invoiceType in _folio.Dictionaries.InvoiceType.GetAllActive())
          {
            // An invoice type qualifies in one of two ways. It has no printable form and its model
            // reports it applies to this folio type, or its printable form's kind equals the one
            // mapped above; for example, a Guest folio offers types whose form is GuestInvoice.
            if ((invoiceType.PrintableForm == null && invoiceType.Model.ApplicableForFolioType(_folio.Type)) || (invoiceType.PrintableForm != null && invoiceType.PrintableForm.DtoType == printableFormType))
            {
              // Every command needs the folio-change permission; a folio whose status is not Open
              // also needs the permission for changing closed folios.
              List<Permission> commandPermissions = new List<Permission>() { TorvitroPermission.Booking_Folio_Change };

              if (_folio.Model.Status != (string)FolioStatus.Open)
                commandPermissions.Add(TorvitroPermission.Folio_AllowChangeForClosed);

              // The type's model is the command parameter, so CmdCreateInvoice receives the
              // invoice type this menu entry was built for.
              NamedCommand cmdCreateInvoice = new NamedCommand(
                invoiceType.Name,
                new DelegateCommand<InvoiceType>(CmdCreateInvoice),
                invoiceType.Model).WithExecutePermissions(commandPermissions.ToArray());
              _commands.Add(cmdCreateInvoice);
            }
          }
        }

        return _commands;
      }
    }

    private void CmdCreateInvoice(InvoiceType invoiceType)
    {
      var om = new NotifyableOperationsManager(_folio.Context.TaskManager,_folio.Context.ModalDialogService);

      om.ExecuteConfirmableOperationWithNoPayload(
        c =>
        {
          // The request carries the owner's property id and model, the current property, and the
          // confirmation context c supplied by the operations manager.
          var request = new FolioServiceRequestWithContainer<CreateNewInvoiceRequest>(_folio.Owner.PropertyId, _folio.Owner.Model, 
                  new CreateNewInvoiceRequest
                  {
                    InvoiceTypeId = invoiceType.Id,
                    PropertyId = _folio.Context.CurrentProperty.Id,
                    SelectedTransactions = _folio.SelectedTransactions.Where(x =>
                      {
                        // Strict invoice types send only the selected transactions that are
                        // Processed; non-strict types send every selected transaction.
                        if (!invoiceType.Strict) return true;
                        return x.Status.Equals(TransactionStatus.Processed);
                      }
                      ).Select(x => x.Model).ToArray()  
                  },c);

          // On success the response goes to InvoiceCreated together with the chosen type; failures
          // go to the context's exception handler.
          return new Operation<CreateInvoiceResponse>("Create a document".Loc(), _folio.FolioService.CreateNewInvoiceAsync(request));
        },
        (CreateInvoiceResponse m) => InvoiceCreated(m, invoiceType),
             _folio.Context.ExceptionHandler);


    }

    private void InvoiceCreated(CreateInvoiceResponse response, InvoiceType invoiceType)
    {
      // Snapshot of the owner's model and change flag, taken before OwnerUpdated applies the
      // response, so a cancelled dialog can restore both.
      IHasFolio folio = _folio.Owner.Model;
      bool hasChanges = _folio.Owner.HasChanges;

      _folio.OwnerUpdated(response);
      Entities.Invoice invoice = response.Invoice;
      // Links the returned invoice locally to this folio and type; InvoiceBlank is replaced by
      // whatever the owner's ModelMap resolves it to.
      invoice.Folio = _folio.Model;
      invoice.FolioId = _folio.Id;
      invoice.InvoiceType = invoiceType;
      invoice.InvoiceTypeId = invoiceType.Id;
      invoice.InvoiceBlank = _folio.Owner.ModelMap.ResolveReference(invoice.InvoiceBlank);

      InvoiceEditViewModel vm;
      // The editor is chosen by the returned invoice's own Strict flag, not by the invoice type.
      if (invoice.Strict)
        vm = new StrictInvoiceEditViewModel(_folio, invoice, _folio.Context, _folio.Owner.ModelMap);
      else
        vm = new NonStrictInvoiceEditViewModel(_folio, invoice, _folio.Context, _folio.Owner.ModelMap);
      bool? result = _folio.Context.ModalDialogService.ShowDialog(vm);

      // Only true counts as accepted; false or null takes the restore branch.
      if (result == true)
      {
        _folio.InvoiceChanged();

        // After a non-strict invoice is accepted, the folio switches to the Documents view if that
        // mode is offered.
        if (!vm.Model.Strict && _folio.AvailableViewModes != null)
        {
          FolioViewMode mode =
            _folio.AvailableViewModes.FirstOrDefault(vm1 => vm1.Mode == FolioViewMode.ViewMode.Documents);

          if (mode != null)
            _folio.SelectedViewMode = mode;
        }
        _folio.InvoiceTransactions = null;
      }
      else
      {
        // Puts back the owner model and HasChanges saved before OwnerUpdated, then refreshes the
        // invoice state.
        _folio.Owner.UpdateModel(folio);
        _folio.Owner.HasChanges = hasChanges;
        _folio.InvoiceChanged();
      }
    }
    #endregion
  }
}
