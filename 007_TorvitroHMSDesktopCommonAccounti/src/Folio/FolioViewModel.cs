/*
 * Connects the folio toolbar commands to the asynchronous folio service: posting charges and
 * payments, correcting, fiscalizing, transferring, posting scheduled items, discounting, deleting,
 * reverting and printing. Each command runs its service call through the context task manager or a
 * confirmable-operation manager, and ProcessResponse applies the returned owner model to the owner
 * view model. A payment passes through a payment processor. If the saved transaction needs fiscal
 * processing, FiscalizeTransaction marks the start on the server (Charging/Refunding), prints on
 * the workstation fiscal printer, then reports Charged/Refunded with the terminal and check
 * numbers. The PaymentProcessingStarted flag blocks a second payment while one is in progress and
 * is cleared on the exit and error branches of these steps. A server exchange-rate event makes the
 * view model recompute scheduled transaction amounts without saving.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Logging;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.BL.Contracts.Services;
using Torvitro.HMS.Desktop.Common.Accounting.AutoTransfer;
using Torvitro.HMS.Desktop.Common.Accounting.Dialogs;
using Torvitro.HMS.Desktop.Common.Accounting.Folio.Helpers;
using Torvitro.HMS.Desktop.Common.Accounting.Folio.Payments;
using Torvitro.HMS.Desktop.Common.Accounting.Services;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ExternalDevices;
using Torvitro.HMS.Desktop.Infrastructure.PrintableForm;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Entities.Shared;
using Prism.Commands;
using Prism.Events;
using Quirco.Common.DeviceIntergration;
using Quirco.Common.DeviceIntergration.Fiscals;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Infrastructure.Security;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.Operations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Reporting;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio
{
    /// <summary>
    /// Фолио модели просмотра, предоставляющий UI-специфичные методы.
    /// </summary>
    /// <remarks>
    /// Вне модели просмотра Фолио может быть представлено ViewModel'ью-владельцем. Тем не менее, нам нужна возможность
    /// работать с операцией Фолио не привязываясь к конкретному владельцу (для уменьшения связности).
    /// Поэтому мы вводим обёртку для доступа к операциям, применимым к фолио (и из форм-владельцев в том числе).
    /// </remarks>
    /// <typeparam name="TOwnerViewModel">Тип модели-владельца просмотра Фолио.</typeparam>
    /// <typeparam name="TOwnerModel">Тип объекта, являющегося владельцем Фолио</typeparam>
    public abstract class FolioViewModel<TOwnerViewModel, TOwnerModel>
        : FolioViewModel
         where TOwnerViewModel : ViewModel<TOwnerModel>, IFolioOwnerViewModel<FolioViewModel>
         where TOwnerModel : IHasFolio
    {
        /// <summary>
        /// The logger is named after the non-generic base type, so every closed owner type writes
        /// to the same log category even though each closed generic type has its own static field.
        /// </summary>
        protected static readonly ILog Log = LogManager.GetLogger(typeof(FolioViewModel));

        /// <summary>
        /// Возвращает фолио-владельца.
        /// </summary>
        public new TOwnerViewModel Owner => (TOwnerViewModel)base.Owner;

        /// <summary>
        /// Backing fields for lazily built commands. Each getter creates its command on first
        /// access and returns that same instance afterwards, so InitializeCommands and bindings
        /// share one object.
        /// </summary>
        private NamedCommand _cmdAddCharge;
        private NamedCommand _cmdAddPayment;
        private NamedCommand _cmdCorrectTransaction;
        private NamedCommand _cmdDeleteTransaction;
        private NamedCommand _cmdFiscalize;
        private NamedCommand _cmdPrint;
        private NamedCommand _cmdRevertPostedTransactions;
        /// <summary>
        /// When null, printing is disabled: CmdPrintCanExecute returns false and CmdPrintExecute
        /// returns without doing anything.
        /// </summary>
        private readonly PrintableFormDtoType? _printableFormType;

        /// <summary>
        /// Имеются ли в операциях виджетов операции с иностранной валютой.
        /// </summary>
        [UiAspect]
        [AffectedByProperties(nameof(Transactions))]
        public bool HasForeignCurrencyTransactions
        {
            // True as soon as one transaction's transaction currency differs from the local
            // currency; for example, local currency id 1 with transaction currency id 2 gives
            // true. The attribute above ties re-evaluation to changes of Transactions.
            get { return Transactions.Any(a => a.Model.LocalCurrencyId != a.Model.TransactionCurrencyId); }
        }

        [UiAspect]
        public bool IsPocketView
        {
            // Backed by _isPocketView; the setter raises the change notification on every
            // assignment, even when the value is unchanged.
            get { return _isPocketView; }
            set
            {
                _isPocketView = value;
                OnPropertyChanged(nameof(IsPocketView));
            }
        }

        protected override void InitializeCommands(ObservableCollection<ICommand> commands)
        {
            // The order of additions is the order the commands appear in. The base class commands
            // are appended last by the base call.
            commands.Add(CmdAddCharge);
            commands.Add(CmdAddPayment);
            commands.Add(new SeparatorCommand());
            commands.Add(CmdCorrectTransaction);

            // The fiscalize command is added only if the workstation has at least one fiscal
            // printer when commands are initialized. Printers added later don't add it.
            if (Context.CurrentWorkstation.FiscalPrinters.Any()) commands.Add(CmdFiscalize);
            commands.Add(CmdPostBeforehand);
            commands.Add(CmdTransfer);
            commands.Add(CmdRevertPostedTransactions);
            commands.Add(CmdAddDiscount);
            commands.Add(CmdDeleteTransaction);

            base.InitializeCommands(commands);
        }

        /// <summary>
        /// Создает Фолио модель просмотра.
        /// </summary>
        /// <param name="owner">Фолио-владелец.</param>
        /// <param name="folioService">Сервис операций Фолио.</param>
        /// <param name="context">Контекст общих процедур модели просмотра.</param>
        /// <param name="printableFormType">Вид с возможной печатью форм</param>
        protected FolioViewModel(TOwnerViewModel owner, IFolioServiceAsync folioService, ViewModelContext context, PrintableFormDtoType? printableFormType,
            IReportFactory reportFactory, PaymentProcessorFactory paymentProcessorFactory)
            : base(owner, context, folioService, reportFactory, paymentProcessorFactory)
        {
            _folioService = folioService;
            _printableFormType = printableFormType;

            // The handler runs on the UI thread because UpdateTransactionCurrencyRates reads the
            // owner model and later changes it. The event payload (a list of ids) is passed to the
            // service unchanged.
            context.EventAggregator.GetEvent<
                    Torvitro.HMS.BL.Clients.Events.CurrencyExchangeRateChangedOnServer>()
                .Subscribe(UpdateTransactionCurrencyRates, ThreadOption.UIThread);
        }

        protected override bool AddPayment(FolioDialogOperationViewModel<AddPaymentRequestViewModel> dialog, AddPaymentRequestViewModel paymentRequest, Func<Exception, bool> exceptionHandler)
        {
            // Rejects a new payment while an earlier one is still being processed or fiscalized.
            // The flag is shared with FiscalizeTransaction and its callbacks.
            if (PaymentProcessingStarted)
            {
                Context.NotificationsManager.Show(NotificationLevel.Error, SimpleLocalizerMixin.Loc("Unable to perform an operation"), SimpleLocalizerMixin.Loc("\"Another payment is not completed. Wait till it is completed and repeat again"));
                return false;
            }

            // The pocket restriction applies only when a pocket is chosen and the transaction code
            // lists applicable pockets; a null or empty list allows any pocket. Example: a code
            // limited to standard pockets 1 and 3 rejects a request for a pocket with standard id
            // 2.
            if (paymentRequest.FolioPocket != null && paymentRequest.TransactionCode.ApplicableFolioPockets?.Any() == true && !paymentRequest.TransactionCode.ApplicableFolioPockets.Any(p => p.StandardFolioPocketId == paymentRequest.FolioPocket.StandardFolioPocketId))
            {
                Context.NotificationsManager.Show(NotificationLevel.Error, SimpleLocalizerMixin.Loc("Unable to perform an operation"), SimpleLocalizerMixin.LocFormat("This payment is not available for pocket '{0}'", paymentRequest.FolioPocket.Name));
                return false;
            }

            // On a validation failure the model is pushed back into the request view model and the
            // dialog stays open. Nothing is sent to the processor.
            if (!paymentRequest.Model.Validate(paymentRequest.TransactionCode?.Model))
            {
                paymentRequest.UpdateModel(paymentRequest.Model);
                return false;
            }

            // Set before the processor starts. AddPaymentAsync clears it in its finally block
            // after the server call, and the error callback below clears it too.
            PaymentProcessingStarted = true;

            Log.Info($"Получен запрос на добавление оплаты. Обработчик: {paymentRequest.PaymentProcessor}");

            var confirmations = new NotificationContainer<TOwnerModel>();

            // The processor works with the local-currency amount. Fields it fills in
            // (CreditCardOperation, TransactionUniqueId, SaveImmediately) are copied into the
            // payment model in the callbacks below.
            var request = new PaymentRequest(paymentRequest.Model.TransactionCodeId, paymentRequest.LocalCurrencyAmount, paymentRequest.LocalCurrencyId)
            {
                PreauthorizationReferenceNumber = paymentRequest.PreauthorizationReferenceNumber,
                AcquiringOperation = paymentRequest.TransactionCode.EquiringOperation,
                CardId = paymentRequest.CardNo,
                AuthCode = paymentRequest.AuthCode,
                InvoiceNumber = paymentRequest.InvoiceNumber,
                CardHash = paymentRequest.CardHash
            };

            // The business unit is the legal entity the workstation resolves for this folio and
            // transaction code; it becomes null when none is resolved.
            paymentRequest.Model.BusinessUnitId = Context.CurrentWorkstation.GetLegalEntity(Model, paymentRequest.Model.TransactionCodeId)?.Id;
            // The processor receives three callbacks: one that performs the server call and
            // returns its response, one for the successful response, and one for errors that
            // returns whether the error was handled.
            paymentRequest.PaymentProcessor.Process(this, request, confirmations,
                async nc =>
                {
                    Log.Info("Добавляем оплату на счёт...");

                    // Copied before saving so the stored payment carries the card operation,
                    // unique id and save mode that the processor produced.
                    paymentRequest.Model.CreditCardOperation = request.CreditCardOperation;

                    paymentRequest.Model.UniqueId = request.TransactionUniqueId;
                    paymentRequest.Model.SaveImmediately = request.SaveImmediately;

                    return await AddPaymentAsync(paymentRequest.Model, nc);
                },
                m =>
                {
                    Log.Info("Оплата успешно добавлена, закрываем диалог");

                    paymentRequest.Model.CreditCardOperation = request.CreditCardOperation;

                    // The dialog is closed before the response is applied, so a fiscalization
                    // dialog opened below appears on its own.
                    dialog.Close();
                    ProcessResponse(m);

                    // The first affected transaction is treated as the new payment; First throws
                    // if the response lists none.
                    var tran = m.AffectedTransactions.First();
                    var tranCode = Dictionaries.TransactionCode.Get(tran.TransactionCodeId);

                    // Fiscalizes only if the transaction isn't already Charged and the code needs
                    // it. The sign picks the receipt type: a local amount of -500 gives Payment
                    // and 200 gives Refund, with 0 counted as Payment.
                    if (tran.FiscalState != FiscalState.Charged && NeedsFiscalization(tranCode, paymentRequest))
                    {
                        FiscalizeTransaction(tran.LocalCurrencyAmount <= 0 ? FiscalDeviceOperationType.Payment : FiscalDeviceOperationType.Refund, paymentRequest, tran, confirmations);
                    }
                    else
                        PaymentProcessingStarted = false;
                },
                ex =>
                {
                    Log.Error("Произошла ошибка при добавлении оплаты", ex);

                    // Cleared again here so a failed payment never leaves new payments blocked,
                    // and the dialog is resumed so the user can retry.
                    PaymentProcessingStarted = false;

                    dialog.ResumeDialog();

                    // The caller's handler is tried first; the folio handler runs only if the
                    // caller's handler returns false.
                    return exceptionHandler.Invoke(ex) || FolioOperationErrorHandler(ex);
                });

            // Always false: completion is reported only through the callbacks above, not through
            // this return value.
            return false;
        }

        private bool NeedsFiscalization(TransactionCodeViewModel tranCode, AddPaymentRequestViewModel paymentRequest)
        {
            // Payments on invoice are fiscalized only if an invoice is attached; otherwise the
            // code's NeedFiscalProcessing flag decides.
            if (tranCode.PaymentType == PaymentType.OnInvoice)
            {
                if (paymentRequest.Model?.Invoice == null)
                {
                    return false;
                }
            }

            return tranCode.NeedFiscalProcessing;
        }

        private async Task<FolioOperationResponse> AddPaymentAsync(AddPaymentRequest request, NotificationContainer nc)
        {
            try
            {
                // The request bundles the property id, the current owner model, the payment and
                // the notification container from the processor.
                return await FolioService.AddPaymentAsync(new FolioServiceRequestWithContainer<AddPaymentRequest>(Owner.PropertyId, Owner.Model, request, nc));
            }
            finally
            {
                // Runs whether the server call succeeds or throws, so the in-progress flag is
                // cleared after the save itself.
                PaymentProcessingStarted = false;
            }
        }

        public virtual AddTransactionDialogViewModel BuildChargeItemDialogModel()
        {
            // Builds the charge dialog with AddTransaction as its submit callback, preset to a
            // non-scheduled posting into the default pocket. Virtual so owners can supply a
            // different dialog.
            return new AddTransactionDialogViewModel(this, AddTransaction) { DataContext = { IsScheduled = false, FolioPocket = DefaultPocket } };
        }

        /// <summary>
        /// Открыть диалог выполнения оплаты.
        /// </summary>
        public NamedCommand CmdAddPayment
        {
            get
            {
                // Created on first access, bound to F7, and executable only with the folio-level
                // add-payment permission.
                return _cmdAddPayment ?? (_cmdAddPayment =
                    new NamedCommand(SimpleLocalizerMixin.Loc("CmdPay"), new DelegateCommand(CmdAddPaymentExecute))
                        .WithIcon("\xF0D6", false)
                        .WithToolTip(SimpleLocalizerMixin.Loc("Adds payment to folio"))
                        .WithKind(CommandKind.Primary)
                        .WithHotKey(System.Windows.Input.Key.F7)
                        .WithExecutePermissions(FolioLevelCommandPermissions.CmdAddPaymentPermission));
            }
        }

        /// <summary>
        /// Открыть диалог добавления услуги.
        /// </summary>
        public NamedCommand CmdAddCharge
        {
            get
            {
                // Created on first access, bound to F6, and executable only with the folio-level
                // add-charge permission.
                return _cmdAddCharge ?? (_cmdAddCharge =
                    new NamedCommand(SimpleLocalizerMixin.Loc("Post charge"), new DelegateCommand(CmdAddChargeExecute))
                        .WithIcon("\xF07A", false)
                        .WithKind(CommandKind.Primary)
                        .WithHotKey(System.Windows.Input.Key.F6)
                        .WithExecutePermissions(FolioLevelCommandPermissions.CmdAddChargePermission)
                     );
            }
        }

        protected virtual void CmdAddChargeExecute()
        {
            Context.ModalDialogService.ShowDialog(BuildChargeItemDialogModel());
        }

        private bool CmdRevertPostedCanExecute()
        {
            // Enabled when at least one selected transaction has status Processed.
            return SelectedTransactions.Any(st => st.Status == TransactionStatus.Processed);
        }

        private void CmdRevertPostedExecute()
        {
            // Sends every selected transaction, not just the processed ones. The result goes to
            // OwnerUpdated and errors go to the context exception handler.
            Context.TaskManager.Execute(new Operation<FolioOperationResponse>(SimpleLocalizerMixin.Loc("Undo"), FolioService.RevertPostedTransactionsAsync(new FolioServiceRequest<List<Entities.Transaction>>(Owner.PropertyId, Owner.Model, SelectedTransactions.Select(t => t.Model).ToList()))), OwnerUpdated, Context.ExceptionHandler);
        }

        public NamedCommand CmdPrint
        {
            get
            {
                return _cmdPrint ?? (_cmdPrint =
                    new NamedCommand(SimpleLocalizerMixin.Loc("CmdPrint"), new DelegateCommand(CmdPrintExecute, CmdPrintCanExecute))
                        .WithIcon("\xF02F", false)
                        .WithToolTip(SimpleLocalizerMixin.Loc("Prints folio in customizable templates"))
                        .WithKind(CommandKind.Primary));
            }
        }

        private bool CmdPrintCanExecute()
        {
            // Enabled only if a form type was given and the dictionary holds at least one
            // printable form of that DTO type.
            return _printableFormType.HasValue && Dictionaries.PrintableForm.Any(a => a.DtoType == _printableFormType);
        }

        private void CmdPrintExecute()
        {
            // Repeats the can-execute guard in case the command is executed directly.
            if (_printableFormType == null)
            {
                return;
            }

            var printDialog = new PrintFolioDialogViewModel(Context, this, _printableFormType.Value);
            // Printing happens only when the dialog returns true; false or null skips it.
            if (Context.ModalDialogService.ShowDialog<bool?>(printDialog) == true)
            {
                // Unsaved owner changes are saved first and printing runs in the save callback, so
                // the form is built from saved data. The cast goes through object because the type
                // parameter can't be converted to TrackedViewModel directly; an owner of another
                // type throws InvalidCastException.
                if (((TrackedViewModel)(object)Owner).HasChanges)
                {
                    Owner.SaveModel(true, () => PrintFolio(printDialog));
                    return;
                }
                PrintFolio(printDialog);
            }
        }

        private void PrintFolio(PrintFolioDialogViewModel printDialog)
        {
            // CreatePrintableForm returns null in this class, so without an override every print
            // attempt ends in the "Unknown form type" notification.
            var form = CreatePrintableForm(printDialog, GetTransactionsToPrint(printDialog));
            if (form == null)
            {
                Context.NotificationsManager.Show(NotificationLevel.Error, SimpleLocalizerMixin.Loc("Unable to print"),
                    $"{SimpleLocalizerMixin.Loc("Unknown form type")}: {printDialog.SelectedPrintableFormViewModel}");
                return;
            }
            form.PrintForm();
        }

        /// <summary>
        /// Возвращает список транзакций для печати.
        /// </summary>
        /// <param name="printDialog">Диалоговое окно печати.</param>
        /// <returns>Список транзакций.</returns>
        protected List<TransactionViewModel> GetTransactionsToPrint(PrintFolioDialogViewModel printDialog)
        {
            IEnumerable<TransactionViewModel> trans;
            // Three modes. Selected mode prints the dialog's selection as is. Excluding mode
            // starts from the dialog's selection and removes the view model's selected
            // transactions. Otherwise processed transactions from the chosen pockets are used.
            // Outside selected mode, corrections are dropped unless IncludeCorrections is set.
            if (printDialog.UseSelectedTransactions)
            {
                trans = printDialog.SelectedTransactions;
            }
            else
            {
                trans = printDialog.UseNotSelectedTransactions
                    ? printDialog.SelectedTransactions
                    : Transactions.Where(t =>
                        t.Status == TransactionStatus.Processed && printDialog.SelectedPockets.Contains(t.FolioPocket));
                if (!printDialog.IncludeCorrections) trans = trans.Where(a => a.CorrectionKind == CorrectionKind.NoCorrection);
                if (printDialog.UseNotSelectedTransactions)
                    trans = trans.Where(a => !SelectedTransactions.Contains(a));
            }

            // Sorted by posted date; OrderBy is stable, so transactions with equal dates keep
            // their source order.
            return trans.OrderBy(a => a.PostedDate).ToList();
        }

        /// <summary>
        /// Создает объект печатной формы Фолио клиента.
        /// </summary>
        /// <param name="printDialog">Диалоговое окно печати.</param>
        /// <param name="transactionsToPrint">Список транзакций для печати.</param>
        /// <returns>Объект печатной формы.</returns>
        protected virtual PrintableFormDto CreatePrintableForm(PrintFolioDialogViewModel printDialog, System.Collections.Generic.List<TransactionViewModel> transactionsToPrint)
        {
            // Base implementation returns null; PrintFolio treats null as an unknown form type.
            return null;
        }

        /// <summary>
        /// Фискализировать.
        /// </summary>
        public NamedCommand CmdFiscalize
        {
            get
            {
                // Created on first access; executable only with the folio-level fiscalize
                // permission. Enablement also depends on per-transaction permissions in
                // CmdFiscalizeCanExecute.
                return _cmdFiscalize ?? (_cmdFiscalize =
                    new NamedCommand(SimpleLocalizerMixin.Loc("CmdFiscalize"), new DelegateCommand(CmdFiscalizeExecute, CmdFiscalizeCanExecute))
                        .WithIcon("\xF145", false)
                        .WithToolTip(SimpleLocalizerMixin.Loc("Fiscalizes payment transaction with fiscal device"))
                        .WithKind(CommandKind.Primary)
                        .WithExecutePermissions(FolioLevelCommandPermissions.CmdFiscalizePermission)
                    );
            }
        }

        public NamedCommand CmdRevertPostedTransactions
        {
            get
            {
                // Created on first access; requires the Folio_RevertScheduledTransactions
                // permission and is enabled by CmdRevertPostedCanExecute.
                return _cmdRevertPostedTransactions ?? (_cmdRevertPostedTransactions =
                    new NamedCommand(SimpleLocalizerMixin.Loc("Revert posted transactions"), new DelegateCommand(CmdRevertPostedExecute, CmdRevertPostedCanExecute))
                        .WithIcon("\xF112", true)
                        .WithToolTip(SimpleLocalizerMixin.Loc("Reverts transaction posting. Only possible for future transactions"))
                        .WithExecutePermissions(TorvitroPermission.Folio_RevertScheduledTransactions)
                    );
            }
        }

        private bool _isPocketView;

        private bool CmdFiscalizeCanExecute()
        {
            // The per-transaction permission check is skipped for the "installer" account while
            // Left Alt is held. The STA check comes before Keyboard.IsKeyDown so the keyboard is
            // queried only on an STA thread.
            var superUser = ((QuircoPrincipal) Context.SecurityContext.CurrentPrincipal).Identity.Name == "installer" &&
                      Thread.CurrentThread.GetApartmentState() == ApartmentState.STA &&
                      Keyboard.IsKeyDown(Key.LeftAlt);
            // The non-short-circuit | still evaluates HasPermission for each transaction. One
            // qualifying selected transaction is enough to enable the command.
            return SelectedTransactions.Any(a => a.HasPermission(TorvitroPermission.Folio_FiscalizeTransaction) | superUser);
        }

        private void CmdFiscalizeExecute()
        {
            var superUser = ((QuircoPrincipal) Context.SecurityContext.CurrentPrincipal).Identity.Name == "installer" &&
                      Thread.CurrentThread.GetApartmentState() == ApartmentState.STA &&
                      Keyboard.IsKeyDown(Key.LeftAlt);
            // Only the first qualifying selected transaction is fiscalized, even if several are
            // selected. First throws if none qualifies, which the can-execute check prevents.
            var tran = SelectedTransactions.First(a => a.HasPermission(TorvitroPermission.Folio_FiscalizeTransaction) | superUser);
            // Same sign rule as after adding a payment: a non-positive local amount is a Payment
            // receipt and a positive one is a Refund.
            var fiscalOperation = tran.LocalCurrencyAmount <= 0 ? FiscalDeviceOperationType.Payment : FiscalDeviceOperationType.Refund;

            try
            {
                // No payment request is passed, so the receipt gets no customer e-mail or phone.
                // Exceptions thrown synchronously while preparing the receipt become an error
                // notification.
                FiscalizeTransaction(fiscalOperation, null, tran.Model);
            }
            catch (Exception exception)
            {
                Context.NotificationsManager.Show(NotificationLevel.Error, SimpleLocalizerMixin.Loc("Fiscalization"), exception.Message);
            }
        }

        public void FiscalizeTransaction(FiscalDeviceOperationType fiscalOperation, AddPaymentRequestViewModel paymentRequest, Entities.Transaction tran, NotificationContainer<TOwnerModel> confirmations = null)
        {
            Log.Info("Фискализация оплаты...");
            // Charging or Refunding means an earlier attempt marked the start on the server but
            // didn't report the end. The user chooses Repeat (falls through and prints again),
            // Confirm (reports the receipt as printed without printing) or Cancel (stops).
            if (tran.FiscalState == FiscalState.Charging || tran.FiscalState == FiscalState.Refunding)
            {
                var dialog = new CancellableConfirmDialogViewModel(
                    SimpleLocalizerMixin.Loc("Fiscalization"),
                    SimpleLocalizerMixin.Loc(
                        "Check has started to print but it is not finished successfully. If the fiscal receipt wasn't printed, push \"Repeat\" or push \"fiscal receipt has been printed\""),
                       SimpleLocalizerMixin.Loc("Repeat check printing"),
                    SimpleLocalizerMixin.Loc("The check was printed"),
                    SimpleLocalizerMixin.Loc("Repeat fiscalization later"));

                var result = Context.ModalDialogService.ShowDialog(dialog);
                if (result == CancellableConfirmResult.Cancel)
                {
                    PaymentProcessingStarted = false;
                    return;
                }
                if (result == CancellableConfirmResult.Confirm)
                {
                    // Manual confirmation reports the final state with no printer and with the
                    // request's constants for manual confirmation in place of the terminal serial
                    // and fiscal document numbers.
                    FinalizeFiscalOperation(fiscalOperation, Owner.Model, tran, null,
                        FiscalizationTransactionRequest.TerminalSerialNoWhenManualCheckConfirmation,
                        FiscalizationTransactionRequest.FiscalDocumentNoWhenManualCheckConfirmation);
                    PaymentProcessingStarted = false;
                    return;
                }
            }

            // The workstation picks the printer for this folio and transaction code. Without one,
            // the method stops after clearing the flag, with only a log warning and no user
            // notification.
            var printer = Context.CurrentWorkstation.SelectFiscalPrinter(Model, tran.TransactionCodeId);
            if (printer == null)
            {
                PaymentProcessingStarted = false;
                Log.Warn("Нет доступного принтера, не производим фискализацию");
                return;
            }

            Log.Info("Создаётся запрос на фискализацию...");

            // The transaction's business unit is overwritten with the selected printer's business
            // unit, or null when the printer has no device description.
            tran.BusinessUnitId = printer.DeviceDescription?.BusinessUnitId;

            var request = printer.CreateFiscalPrinterRequest();
            request.OperationType = fiscalOperation;

            // The property setting FiscalizeAllAsSingleItem chooses the grouping factory only when
            // it is exactly true; false or null use the plain factory.
            var factory = Context.CurrentProperty.PropertyConfiguration.FolioSettings.FiscalizeAllAsSingleItem == true
                ? (FiscalRequestFactory) new GroupingFiscalRequestFactory(Dictionaries, Context.SecurityContext.CurrentPrincipal, this)
                : new FiscalRequestFactory(Dictionaries, Context.SecurityContext.CurrentPrincipal, this);

            Log.Info("Подготавливаем запрос");
            factory.PrepareFiscalRequest(tran, request, paymentRequest?.EmailOrPhone);
            // Validation only shows a notification for bad items; it doesn't stop the flow.
            ValidateFiscalRequest(request);

            // Item total is price times quantity and is compared with the payment total. Example:
            // items 2 × 150 = 300 against a payment of 250 gives a partial-payment warning, and no
            // receipt is printed.
            var priceSum = request.Check.CheckItems.Sum(c => c.ItemPrice * c.Quantity);
            var paymentsSum = request.Check.Payments.Sum(p => p.PaymentAmount);

            if (priceSum != paymentsSum)
            {
                Log.Warn($"Частичная оплата, сумма товаров/услуг {priceSum}, оплат {paymentsSum}");

                Context.NotificationsManager.Show(NotificationLevel.Warning, SimpleLocalizerMixin.Loc("Partial payment"),
                    SimpleLocalizerMixin.LocFormat("Partial payment received (receipt sum: {0}, payments sum: {1})", priceSum,
                        paymentsSum));
                PaymentProcessingStarted = false;
                return;
            }

            // Hook for derived classes to adjust the receipt before the confirmation dialog shows
            // it.
            PostProcessFiscalRequest(request, tran);

            //показываем диалоговое окно фискализации и печатаем чек
            var confirmed = Context.ModalDialogService.ShowDialog(new FiscalizeConfirmDialogViewModel(printer, request, ContactInfos));
            if (confirmed == false)
            {
                Log.Warn("Отказ от сохранения и фискализации оплаты");
                PaymentProcessingStarted = false;
                return;
            }

            var operation = new NotifyableOperationsManager<TOwnerModel>(Context.TaskManager, Context.ModalDialogService);
            // Reuses the container passed in from AddPayment; otherwise, as with the manual
            // Fiscalize command, a fresh one is created.
            if (confirmations == null) confirmations = new NotificationContainer<TOwnerModel>();

            Log.Info("Отправляем на сервер информацию о начале фискализации");

            //отправляем на сервер информацию о начале фискализации
            operation.ExecuteConfirmableOperation(confirmations,
                nc => new Operation<TOwnerModel>(SimpleLocalizerMixin.Loc("Fiscalization"),
                        FiscalizeTransactionAsync(new FolioServiceRequestWithContainer<FiscalizationTransactionRequest>(
                            Owner.PropertyId,
                            Owner.Model,
                            new FiscalizationTransactionRequest
                            {
                                OperationState = fiscalOperation == FiscalDeviceOperationType.Payment ? FiscalState.Charging : FiscalState.Refunding,
                                Transaction = tran,
                                FiscalPrinterId = printer.Id,
                            }, nc)), true),
                a => OnFiscalizeStep1Complete(fiscalOperation, a, request, tran, printer),

                OnFiscalizeError
            );
        }

        /// <summary>
        /// Empty by default; called once per fiscalization after the sum check and before
        /// confirmation.
        /// </summary>
        protected virtual void PostProcessFiscalRequest(IFiscalPrinterRequest request, Entities.Transaction tran)
        {
        }

        private void ValidateFiscalRequest(IFiscalPrinterRequest request)
        {
            // Only Payment receipts are checked: an item with a negative price or quantity is
            // listed in an error notification, e.g. "Item: -10". Refunds aren't checked.
            if (request.OperationType == FiscalDeviceOperationType.Payment)
            {
                var invalidItems = request.Check.CheckItems.Where(t => t.ItemPrice < 0M || t.Quantity < 0M).ToList();

                if (invalidItems.Any())
                {
                    Context.NotificationsManager.Show(NotificationLevel.Error, SimpleLocalizerMixin.Loc("Wrong receipt"), SimpleLocalizerMixin.Loc("Receipt contains wrong items: ") + string.Join("; ", invalidItems.Select(t => $"{t.ItemName}: {t.ItemPrice}")));
                }
            }
        }

        private async Task<TOwnerModel> FiscalizeTransactionAsync(FolioServiceRequestWithContainer<FiscalizationTransactionRequest> folioServiceRequestWithContainer)
        {
            // The response model is cast to the owner model type; an owner model of another type
            // throws InvalidCastException.
            return (TOwnerModel)(await FolioService.FiscalizeTransactionAsync(folioServiceRequestWithContainer)).Model;
        }

        private void OnFiscalizeStep1Complete(FiscalDeviceOperationType operationType, TOwnerModel obj,
            IFiscalPrinterRequest request, Entities.Transaction transaction,
            WorkstationFiscalPrinter printer)
        {
            // Only Payment and Refund have a fiscal state mapping; other operation types throw
            // before anything is printed.
            if (operationType != FiscalDeviceOperationType.Refund && operationType != FiscalDeviceOperationType.Payment)
                throw new NotSupportedException(operationType.ToString());
            
            // The transaction is looked up in the owner model returned by the first step, and its
            // Id becomes the receipt's check id.
            var tran = obj.Folio.GetMatchedTransaction(transaction);

            // The invariant culture keeps the id as plain digits regardless of the user's locale.
            request.Check.CheckId = tran.Id.ToString(CultureInfo.InvariantCulture);

            try
            {
                Log.Info("Производится фискализация");
                //производим печать чека синхронно
                var response = printer.DoFiscalPrinterRequest(request);
                // The second step reports success with the terminal id, the fiscal check number
                // and the customer's e-mail (or phone when there is no e-mail).
                FinalizeFiscalOperation(operationType, obj, tran, printer, response.TerminalId,
                    response.FiscalCheckNo, request.Check?.CustomerEmail ?? request.Check?.CustomerPhone);

                // Attachments from the device are stored only when the owner has an identity,
                // because each file is linked to that owner's identity type and value.
                if (response.Attachments.Any() && Owner is IHasIdentity)
                {
                    Log.Info("Выполняется сохранение вложений");
                    var files = new List<Torvitro.HMS.BL.Contracts.FileStorage.File>();
                    foreach (var a in response.Attachments)
                    {
                        // Each attachment becomes a file whose size is the byte length of its
                        // stream, with the current user set as both creator and modifier.
                        var stream = new MemoryStream(a.Bytes);
                        var file = new Torvitro.HMS.BL.Contracts.FileStorage.File()
                        {
                            Metadata = new Torvitro.HMS.BL.Contracts.FileStorage.FileMetaData()
                            {
                                CreatedUserId = Context.SecurityContext.CurrentPrincipal.User.Id,
                                ModifiedUserId = Context.SecurityContext.CurrentPrincipal.User.Id,
                                FileName = a.Name,
                                OwnerType = ((IHasIdentity)Owner).Identity.IdentityType,
                                OwnerId = ((IHasIdentity)Owner).Identity.IdentityValue,
                                Size = stream.Length,
                            },
                            
                            FileData = stream,
                        };
                        files.Add(file);
                    }
                    // The upload runs as a separate background operation; AddFiles uploads the
                    // files one by one.
                    Context.TaskManager.Execute(new Operation(SimpleLocalizerMixin.Loc("Adding attachments from fiscal result to file storage"), AddFiles(files)));
                }
            }
            catch (Exception exception)
            {
                // Covers printer failures and exceptions thrown synchronously while starting the
                // second step. The error text is stored on the matched transaction's last fiscal
                // operation and the first step's owner model is applied to the owner.
                Log.Error(SimpleLocalizerMixin.Loc("PaycheckPrintError"), exception);

                if (tran.LastFiscalOperation != null)
                {
                    tran.LastFiscalOperation.FiscalError = exception.Message;
                }
                Context.NotificationsManager.Show(NotificationLevel.Error,
                    SimpleLocalizerMixin.Loc("AuthorizeCreditCardOperationPrintError"),
                    exception.Message,
                    SimpleLocalizerMixin.Loc("An unexpected error occurred. Please contact your IT"));

                Owner.UpdateModel(obj);
            }
        }

        private async Task AddFiles(IEnumerable<Torvitro.HMS.BL.Contracts.FileStorage.File> files)
        {
            // Files are uploaded one by one in list order; an exception stops the remaining
            // uploads.
            foreach (var f in files)
            {
                await Context.FileStorageService.AddFileAsync(f);
            }
        }

        private void FinalizeFiscalOperation(FiscalDeviceOperationType operationType,
            TOwnerModel obj,
            Entities.Transaction tran, WorkstationFiscalPrinter printer, string terminalSerialNo,
            string fiscalCheckNo,
            string emailOrPhone = null)
        {
            FiscalState newState;
            // Maps the receipt type to the final fiscal state: Payment becomes Charged and Refund
            // becomes Refunded. Any other type throws.
            switch (operationType)
            {
                case FiscalDeviceOperationType.Payment:
                    newState = FiscalState.Charged;
                    break;
                case FiscalDeviceOperationType.Refund:
                    newState = FiscalState.Refunded;
                    break;
                default:
                    throw new NotSupportedException(operationType.ToString());
            }

            var operation = new NotifyableOperationsManager<FolioOperationResponse, TOwnerModel>(Context.TaskManager, Context.ModalDialogService);

            Log.Info("Фискализация успешна, отправляем на сервер информацию");

            //отправляем на сервер информацию об успешной фискализации
            operation.ExecuteConfirmableOperation(
                nc => new Operation<FolioOperationResponse>(SimpleLocalizerMixin.Loc("Finish fiscalization"),
                    FolioService.FiscalizeTransactionAsync(new FolioServiceRequestWithContainer<FiscalizationTransactionRequest>(Owner.PropertyId, obj,
                        new FiscalizationTransactionRequest
                        {
                            OperationState = newState,
                            Transaction = tran,
                            FiscalPrinterId = printer?.Id,
                            TerminalSerialNo = terminalSerialNo,
                            FiscalDocumentNo = fiscalCheckNo,
                            EmailOrPhone = emailOrPhone
                        }, nc)), true),
                OnFiscalizeComplete,
                OnFiscalizeError);
        }

        private bool OnFiscalizeError(Exception arg)
        {
            Log.Error("Операция фискализации и сохранения завершилась ошибкой", arg);

            // Clears the in-progress flag before anything else, so a failed fiscalization never
            // leaves new payments blocked.
            PaymentProcessingStarted = false;

            // The owner's own error handling runs first; a validation fault for the owner model
            // then refreshes the owner from the fault's first entity. Any other error gets a
            // notification with the full exception text. The method always reports the error as
            // handled.
            if (Owner.OnError(null, arg)) return true;

            var ex = arg as FaultException<ValidationFault<TOwnerModel>>;
            if (ex != null)
            {
                Context.NotificationsManager.Show(NotificationLevel.Error, SimpleLocalizerMixin.Loc("ValidationError"),
                    ex.Message);
                Owner.UpdateModel(ex.Detail.Entities.First());
                return true;
            }

            Context.NotificationsManager.Show(NotificationLevel.Error,
                SimpleLocalizerMixin.Loc("AuthorizeCreditCardOperationPrintError"),
                $"{SimpleLocalizerMixin.Loc("An unexpected error occurred. Please contact your IT")}\n{arg}");

            return true;
        }

        private void OnFiscalizeComplete(FolioOperationResponse response)
        {
            //сохранение и фискализация завершены успешно
            Log.Info("Печать чека была успешно завершена");

            // Clears the in-progress flag, reports success and applies the final folio state
            // returned by the server.
            PaymentProcessingStarted = false;

            Context.NotificationsManager.Show(NotificationLevel.Success, SimpleLocalizerMixin.Loc("Check printing"),
                SimpleLocalizerMixin.Loc("Check printing is completed successfully"));

            ProcessResponse(response);
        }

        /// <summary>
        /// Добавить скидку.
        /// </summary>
        public NamedCommand CmdAddDiscount
        {
            get
            {
                // Created on first access and requires the Folio_AllowAddDiscount permission;
                // CmdAddDiscountCanExecute limits which selections qualify.
                return _cmdAddDiscount ?? (_cmdAddDiscount =
                    new NamedCommand(SimpleLocalizerMixin.Loc("Add discount"), new DelegateCommand(CmdAddDiscountExecute, CmdAddDiscountCanExecute))
                        .WithIcon("\xF295", true)
                        .WithToolTip(SimpleLocalizerMixin.Loc("Applies discount on selected transactions"))
                        .WithExecutePermissions(TorvitroPermission.Folio_AllowAddDiscount)
                    );
            }
        }


        /// <summary>
        /// Created on first access as a destructive command; it requires the folio-level delete
        /// permission.
        /// </summary>
        public NamedCommand CmdDeleteTransaction => _cmdDeleteTransaction ?? (_cmdDeleteTransaction =
                new NamedCommand(SimpleLocalizerMixin.Loc("Delete"), new DelegateCommand(CmdDeleteTransactionExecute, CmdDeleteTransactionCanExecute))
                    .WithIcon("\xF014", true)
                    .WithToolTip(SimpleLocalizerMixin.Loc("Deletes selected transaction. Deletion is possible only before folio save"))
                    .WithKind(CommandKind.Destructive)
                    .WithExecutePermissions(FolioLevelCommandPermissions.CmdDeleteTransactionPermission)
                );

        private bool CmdDeleteTransactionCanExecute()
        {
            // Any selected transaction with an origin transaction disables deletion for the whole
            // selection.
            if (SelectedTransactions.Any(x => x.OriginTransactionId != null)) return false;

            // If a transaction-level permission set is defined, a selected transaction qualifies
            // by holding all of it or Folio_DeleteNewTransaction; otherwise only
            // Folio_DeleteNewTransaction counts. One qualifying transaction enables the command.
            return TransactionLevelCommandPermissions.CmdDeleteTransactionPermission != null ? SelectedTransactions.Any(a => a.HasAllPermissions(TransactionLevelCommandPermissions.CmdDeleteTransactionPermission) || a.HasPermission(TorvitroPermission.Folio_DeleteNewTransaction)) : SelectedTransactions.Any(a => a.HasPermission(TorvitroPermission.Folio_DeleteNewTransaction));
        }

        private void CmdDeleteTransactionExecute()
        {
            var transactions = SelectedTransactions.Select(a => a.Model).ToList();
            // Sends every selected transaction to the server in one request.
            DeleteTransactions(new DeleteTransactionsRequest(transactions));
        }


        /// <summary>
        /// Корректировать.
        /// </summary>
        public NamedCommand CmdCorrectTransaction
        {
            get
            {
                return _cmdCorrectTransaction ?? (_cmdCorrectTransaction =
                    new NamedCommand(SimpleLocalizerMixin.Loc("Correct"), new DelegateCommand(CmdMakeCorrectionExecute, CmdMakeCorrectionCanExecute))
                        .WithIcon("\xF040", false)
                        .WithToolTip(SimpleLocalizerMixin.Loc("Corrects selected transactions"))
                        .WithKind(CommandKind.Primary)
                        .WithExecutePermissions(FolioLevelCommandPermissions.CmdCorrectTransactionPermission));
            }
        }

        private void CmdMakeCorrectionExecute()
        {
            // Corrects all selected transactions, using the context exception handler as the
            // caller's handler.
            CorrectTransactions(SelectedTransactions, Context.ExceptionHandler);
        }

        private bool CmdMakeCorrectionCanExecute()
        {
            // With no transaction-level permission set the command is always enabled; otherwise at
            // least one selected transaction must hold all of the set.
            return TransactionLevelCommandPermissions.CmdCorrectTransactionPermission == null || SelectedTransactions.Any(a => a.HasAllPermissions(TransactionLevelCommandPermissions.CmdCorrectTransactionPermission));
        }

        private void CmdAddDiscountExecute()
        {
            var operation =
               new NotifyableOperationsManager<FolioOperationResponse, TOwnerModel>(Context.TaskManager, Context.ModalDialogService);
            var dlg = new AddDiscountDialogViewModel(SelectedTransactions, Dictionaries);
            var dialogResult = Context.ModalDialogService.ShowDialog(dlg);
            if (dialogResult == true)
            {
                // The dialog gives a percentage and the request carries the remaining fraction: 15
                // becomes 1 − 15 × 0.01 = 0.85. The transactions are the selection at the moment
                // the dialog is confirmed.
                var request = new AddDiscountRequest()
                {
                    Transactions = SelectedTransactions.Select(t => t.Model).ToArray(),
                    Discount = 1M - dlg.RelativeDiscount * 0.01M
                };

                operation.ExecuteConfirmableOperation(nc => new Operation<FolioOperationResponse>(SimpleLocalizerMixin.Loc("Adding discount"),
                   FolioService.AddDiscountAsync(new FolioServiceRequestWithContainer<AddDiscountRequest>(Owner.PropertyId, Owner.Model, request, nc))), ProcessResponse,
                   Context.ExceptionHandler);
            }
        }

        private bool CmdAddDiscountCanExecute()
        {
            // Enabled only for a non-empty selection in which every transaction is revenue, isn't
            // a correction and isn't invoiced.
            if (SelectedTransactions.Count > 0)
                return SelectedTransactions.All(t => t.IsRevenue && !t.IsCorrection && (t.InvoiceId == null));
            return false;
        }


        protected void CorrectTransactions(ObservableCollection<TransactionViewModel> selectedTransactions, Func<Exception, bool> exceptionHandler)
        {
            var operation = new NotifyableOperationsManager<FolioOperationResponse, TOwnerModel>(Context.TaskManager, Context.ModalDialogService);

            // Snapshot of the entity models, passed to the server and afterwards to the
            // post-correction chain.
            var trans = selectedTransactions.Select(a => a.Model).ToList();
            operation.ExecuteConfirmableOperation(nc =>
                    new Operation<FolioOperationResponse>(SimpleLocalizerMixin.Loc("Transaction adjustment"),
                        FolioService.CorrectTransactionsAsync(new FolioServiceRequestWithContainer<List<Entities.Transaction>>(Owner.PropertyId, Owner.Model, trans, nc))),
                a =>
                {
                    // The response is applied first, so the post-correction chain looks up
                    // transactions in the updated owner model.
                    ProcessResponse(a);
                    RunPostCorrectionActions(trans);
                },
                ex => !exceptionHandler.Invoke(ex) && FolioOperationErrorHandler(ex));
        }

        private void RunPostCorrectionActions(List<Entities.Transaction> trans, int index = 0,
            NotificationContainer<TOwnerModel> confirmations = null)
        {
            // One container is shared along the whole chain and passed to each recursive call.
            if (confirmations == null) confirmations = new NotificationContainer<TOwnerModel>();

            // Ends the recursion after the last transaction; an empty list does nothing.
            if (index >= trans.Count) return;

            var tran = trans[index];
            // Each corrected transaction gets the payment processor for its own transaction code,
            // using a context built only for corrections.
            var method = PaymentProcessorFactory.CreatePaymentProcessor(
                Dictionaries.TransactionCode.Get(tran.TransactionCodeId),
                new FolioCorrectionProcessorContext(this, Context.CurrentWorkstation, Context.NotificationsManager));

            // Finds the matching transaction in the current model. If it's missing, the chain
            // stops here and later transactions get no post-correction action.
            var t = Model.AllTransactions().FirstOrDefault(tran.Equals);
            if (t != null)
                method.PostCorrectionAction(this, t, confirmations, a =>
                {
                    Owner.UpdateModel(a);
                    // The next transaction is handled only after the previous action reports
                    // success, so actions run strictly in list order.
                    RunPostCorrectionActions(trans, ++index, confirmations);
                }, FolioOperationErrorHandler);
        }

        /// <summary>
        /// Стандартный обработчик ошибок. Переопределить в потомках для расширения функциональности
        /// </summary>
        protected virtual bool FolioOperationErrorHandler(Exception arg)
        {
            // Validation faults carrying a folio owner refresh the owner view model from the
            // fault's first entity.
            var ex = arg as FaultException<ValidationFault<IHasFolio>>;
            if (ex != null)
            {
                var folio = ex.Detail.Entities.First();
                Owner.UpdateModel(folio);
                Context.NotificationsManager.Show(NotificationLevel.Error, SimpleLocalizerMixin.Loc("ValidationError"),
                    ex.Message);
                return true;
            }

            // Validation faults carrying a bare folio refresh this folio view model rather than
            // the owner.
            var exFolio = arg as FaultException<ValidationFault<Entities.Folio>>;
            if (exFolio != null)
            {
                var folio = exFolio.Detail.Entities.First();
                UpdateModel(folio);
                Context.NotificationsManager.Show(NotificationLevel.Error, SimpleLocalizerMixin.Loc("ValidationError"),
                    exFolio.Message);
                return true;
            }

            // Anything else goes to the context exception handler, whose result is returned.
            return Context.ExceptionHandler(arg);
        }


        /// <summary>
        /// Переместить.
        /// </summary>
        public NamedCommand CmdTransfer => _cmdTransfer ?? (_cmdTransfer =
            new NamedCommand(SimpleLocalizerMixin.Loc("Transfer"), new DelegateCommand(CmdTransferExecute, CmdTransferCanExecute))
                .WithIcon("\xF064", false)
                .WithKind(CommandKind.Primary)
                .WithToolTip(SimpleLocalizerMixin.Loc("Move transaction to other pocket or folio"))
                .WithExecutePermissions(new[] { TorvitroPermission.Booking_Folio_Change, TorvitroPermission.Booking_Folio_TransferTransaction })
                .WithExecutePermissions(new[] { TorvitroPermission.Booking_Folio_Change, TorvitroPermission.Booking_Folio_ChangeTransactionPocket }));

        /// <summary>
        /// Created on first access; it moves scheduled transactions to posted and needs
        /// Booking_Folio_Change together with Booking_Folio_PostFutureTransactions.
        /// </summary>
        public NamedCommand CmdPostBeforehand => _cmdPost ?? (_cmdPost =
            new NamedCommand(SimpleLocalizerMixin.Loc("CmdProcess"), new DelegateCommand(CmdPostExecute, CmdPostCanExecute))
                .WithIcon("\xF0E7", false)
                .WithKind(CommandKind.Primary)
                .WithToolTip(SimpleLocalizerMixin.Loc("Move transaction status from scheduled to posted"))
                .WithExecutePermissions(new[] { TorvitroPermission.Booking_Folio_Change, TorvitroPermission.Booking_Folio_PostFutureTransactions })
                );

        private bool CmdTransferCanExecute()
        {
            // Enabled only for a non-empty selection in which no transaction is attached to an
            // invoice.
            if (SelectedTransactions.Count > 0)
                return SelectedTransactions.All(t => t.Invoice == null);

            return false;
        }

        private void CmdTransferExecute()
        {
            // Starts with an empty auto-transfer instruction, which the dialog's request view
            // model edits. The dialog's submit callback ignores the instruction it receives, sends
            // the request model, and passes dialog.Close as the success action.
            var request = new TransferTransactionsRequest()
            {
                Transactions = SelectedTransactions.Select(a => a.Model).ToList(),
                Instruction = new AutoTransferInstruction()
            };

            var dialogContextModel = new TransferTransactionsRequestViewModel(this, _folioService, request);

            var dlg = new TransactionTransferDialogViewModel(this, dialogContextModel.AutoTransferInstruction,
                (dialog, autoTransferInstruction, exceptionFunc) => TransferTransactions(dialogContextModel.Model, dialog.Close, exceptionFunc), 
                SelectedTransactions.Select(a => a.Model).ToList());

            Context.ModalDialogService.ShowDialog(dlg);
        }

        public override bool TransferTransactions(TransferTransactionsRequest request, Action success, Func<Exception, bool> exceptionHandler)
        {
            var operation = new NotifyableOperationsManager<FolioOperationResponse, TOwnerModel>(Context.TaskManager, Context.ModalDialogService);
            // Stamps the owner's property id on the request before sending.
            request.PropertyId = Owner.PropertyId;
            operation.ExecuteConfirmableOperation(nc =>
                new Operation<FolioOperationResponse>(SimpleLocalizerMixin.Loc("Transfer transactions"),
                    FolioService.TransferTransactionsAsync(new FolioServiceRequestWithContainer<TransferTransactionsRequest>(Owner.PropertyId, Owner.Model, request, nc)), true),
                a =>
                {
                    // The success action (closing the dialog) runs before the response is applied;
                    // afterwards every owner property is raised because a transfer can affect
                    // other folios and balances.
                    success?.Invoke();
                    ProcessResponse(a);
                    Owner.RaiseAllPropertiesChanged();
                }, ex => exceptionHandler.Invoke(ex) || FolioOperationErrorHandler(ex));

            // Always false; the result is delivered asynchronously through the callbacks.
            return false;
        }

        private bool CmdPostCanExecute()
        {
            // Enabled when any selected transaction is Scheduled; execution sends every selected
            // transaction.
            return SelectedTransactions.Any(a => a.Status == TransactionStatus.Scheduled);
        }

        private void CmdPostExecute()
        {
            var transactions = SelectedTransactions.Select(a => a.Model).ToList();

            var operation = new NotifyableOperationsManager<FolioOperationResponse, TOwnerModel>(Context.TaskManager, Context.ModalDialogService);
            operation.ExecuteConfirmableOperation(nc =>
                    new Operation<FolioOperationResponse>(SimpleLocalizerMixin.Loc("Transaction fixing"),
                        FolioService.PostTransactionsAsync(new FolioServiceRequestWithContainer<PostTransactionsRequest>(Owner.PropertyId, Owner.Model, new PostTransactionsRequest(transactions), nc)), true), ProcessResponse,
                    FolioOperationErrorHandler);
        }

        public bool AddTransaction(FolioDialogOperationViewModel<AddTransactionRequestViewModel> dialog, AddTransactionRequestViewModel tran, Func<Exception, bool> exceptionHandler)
        {
            var operation = new NotifyableOperationsManager<FolioOperationResponse, TOwnerModel>(Context.TaskManager, Context.ModalDialogService);

            operation.ExecuteConfirmableOperation(nc =>
                {
                    // Если необходимо оставить детали без изменений (как в EditableItemsList)
                    var request = tran.HasDetails
                        ? (AddTransactionRequest)tran.Model.Clone()
                        : (AddTransactionRequest)tran.NoDetailsModel.Clone();

                    // Detail lines with a zero count are dropped from the request.
                    request.Details = request.Details.Where(td => td.Count != 0).ToList();

                    // The business unit is resolved only when a transaction code is chosen;
                    // otherwise it keeps the value from the clone.
                    if (tran.TransactionCode != null)
                        request.BusinessUnitId =
                            Context.CurrentWorkstation.GetLegalEntity(Owner.Folio.Model, tran.TransactionCode.Id)?.Id;

                    var folioRequest = new FolioServiceRequestWithContainer<AddTransactionRequest>(Owner.PropertyId, Owner.Model,
                        request, nc);

                    return new Operation<FolioOperationResponse>(SimpleLocalizerMixin.Loc("Add transactions"), _folioService.AddTransactionAsync(folioRequest), true);
                },
                a =>
                {
                    ProcessResponse(a);

                    // Выделить импортированные транзакции
                    SelectedTransactionsInternal.Clear();
                    // After the response is applied, the selection is replaced by the transactions
                    // the server reported as affected, matched by model equality.
                    SelectedTransactionsInternal.AddRange(Transactions.Where(t => a.AffectedTransactions.Any(at => at.Equals(t.Model))));

                    dialog.Close();

                    var scheduledDialogViewModel = dialog as IPostDialog;

                    // Автоматическое добавление оплаты по Подтвердить и оплатить
                    if (scheduledDialogViewModel != null && scheduledDialogViewModel.PayImmediately)
                        CmdAddPayment.Execute();

                }, ex => !exceptionHandler.Invoke(ex) && FolioOperationErrorHandler(ex));

            // Always false; the dialog is closed from the success callback.
            return false;
        }

        private void ProcessResponse(FolioOperationResponse response)
        {
            // Applies the server's owner model and marks the owner dirty when the server didn't
            // save it; for example, DataSaved false leaves HasChanges true.
            Owner.UpdateModel(response.Model);
            ((TrackedViewModel)(object)Owner).HasChanges = !response.DataSaved;
        }

        /// <summary>
        /// Выполняет удаление указанных транзакций Фолио.
        /// </summary>
        protected void DeleteTransactions(DeleteTransactionsRequest request)
        {
            // Deletion is sent without a notification container and with the current owner model;
            // the result is applied with ProcessResponse.
            Context.TaskManager.Execute(new Operation<FolioOperationResponse>(SimpleLocalizerMixin.Loc("Delete transaction"),
                    FolioService.DeleteTransactionsAsync(new FolioServiceRequest<DeleteTransactionsRequest>(Owner.PropertyId, Owner.Model, request)), true),
                ProcessResponse,
                FolioOperationErrorHandler);
        }

        public override void SearchFoliosAsync(SearchFolioFilter filter, Action<List<FolioInfo>> onCompleteAction)
        {
            // Search results go straight to the caller's callback; errors only show a
            // notification.
            Context.TaskManager.Execute(new Operation<List<FolioInfo>>(SimpleLocalizerMixin.Loc("Folios search"),
                _folioService.SearchFoliosAsync(filter)), onCompleteAction, OnServiceException);
        }

        public override void GetFolioInfoAsync(long folioId, Action<List<FolioInfo>> onCompleteAction)
        {
            // Reuses folio search with an id filter that asks for at most one row and includes
            // closed folios.
            Context.TaskManager.Execute(new Operation<List<FolioInfo>>(SimpleLocalizerMixin.Loc("Folio information loading"),
                _folioService.SearchFoliosAsync(new SearchFolioFilter()
                {
                    FolioId = folioId,
                    MaxRows = 1,
                    IncludeClosed = true,
                })), onCompleteAction, OnServiceException);
        }

        private bool OnServiceException(Exception arg)
        {
            // Shows the exception message and reports the error as handled.
            Context.NotificationsManager.Show(NotificationLevel.Error, SimpleLocalizerMixin.Loc("Error"), arg.Message);
            return true;
        }

        protected bool CanAcceptNonCashPayments()
        {
            // True if at least one pocket is a non-cash transfer pocket.
            return Pockets.Any(a => a.IsNonCashTransfer);
        }

        private readonly IFolioServiceAsync _folioService;

        private NamedCommand _cmdAddDiscount;
        private NamedCommand _cmdPost;
        private NamedCommand _cmdTransfer;

        /// <summary>
        /// Обновляет курсы валют для всех операций Фолио.
        /// </summary>
        private void UpdateTransactionCurrencyRates(List<long> obj)
        {
            // Sends the ids from the exchange-rate event together with the current owner model and
            // property id 0. The service recomputes scheduled transactions without saving.
            Context.TaskManager.Execute(new Operation<List<Entities.Transaction>>(SimpleLocalizerMixin.Loc("Update open transactions"),
                     FolioService.CorrectExchangeRateForScheduledTransactionsNoSaveAsync(
                         new FolioServiceRequest<List<long>>(0, Owner.Model, obj))),
                 OnCorrectExchangedRateCompleted, FolioOperationErrorHandler);
        }

        private void OnCorrectExchangedRateCompleted(List<Entities.Transaction> transactions)
        {
            // A null result changes nothing and shows no notification; an empty list still
            // refreshes the owner and shows the success message.
            if (transactions != null)
            {
                foreach (var transaction in transactions)
                {
                    // Matches by Id across all pockets; returned transactions with no match are
                    // ignored.
                    var transactionExisting =
                         Model.Pockets.SelectMany(p => p.Transactions).FirstOrDefault(t => t.Id == transaction.Id);
                    if (transactionExisting != null)
                    {
                        // Апдейтим существующую транзакцию - обновляем курсы валют и суммы.
                        transactionExisting.LocalCurrencyAmountBeforeDiscount =
                            transaction.LocalCurrencyAmountBeforeDiscount;
                        transactionExisting.LocalCurrencyAmount = transaction.LocalCurrencyAmount;

                        transactionExisting.Amount = transaction.Amount;
                        transactionExisting.IncludedTaxAmount = transaction.IncludedTaxAmount;
                        transactionExisting.AmountBeforeDiscount = transaction.AmountBeforeDiscount;
                    }
                }
                // Re-applies the same model to the owner so the view picks up the changed amounts.
                Owner.UpdateModel(Owner.Model);

                Context.NotificationsManager.Show(NotificationLevel.Success, SimpleLocalizerMixin.Loc("Transactions update"), SimpleLocalizerMixin.Loc("Transactions are updated with a new exchage rate"));
            }
        }

        /// <summary>
        /// Вызывает операцию добавления произвольного продукта.
        /// </summary>
        public override void AddServiceItem(AddServiceRequestViewModel serviceItem)
        {
            // Sends the service item without a notification container and applies the response;
            // errors go to the context exception handler.
            Context.TaskManager.Execute(new Operation<FolioOperationResponse>(SimpleLocalizerMixin.Loc("Add service"),
                    FolioService.AddServiceItemAsync(new FolioServiceRequest<AddServiceRequest>(Owner.PropertyId, Owner.Model, serviceItem.Model)), true),
                ProcessResponse, Context.ExceptionHandler);
        }

        public TaxSchemaViewModel TaxSchema
        {
            // Looks up the folio's current tax schema in the dictionary.
            get { return Dictionaries.TaxSchema.Get(Model.TaxSchemaId); }
            set
            {
                // Null or the current schema is ignored. Another schema starts a server
                // recalculation, and the getter keeps returning the old schema until the response
                // has been applied.
                if (value != null && Model.TaxSchemaId != value.Id)
                    ChangeTaxSchemaTo(value.Id);
            }
        }

        private void ChangeTaxSchemaTo(long newTaxSchemaId)
        {
            // The server recalculates taxes for the owner under the new schema, and the response
            // is applied through ProcessResponse.
            new NotifyableOperationsManager<TOwnerModel>(Context.TaskManager, Context.ModalDialogService)
                .ExecuteConfirmableOperationWithNoPayload<FolioOperationResponse>(
                    c =>
                        new Operation<FolioOperationResponse>("Перерасчёт налогов",
                            FolioService.ChangeTaxSchemaAsync(Owner.Model, newTaxSchemaId, c), true), ProcessResponse,
                    Context.ExceptionHandler);
        }

        public bool TaxSchemasAvailable
        {
            // Schema choice is offered only if more than one schema is active.
            get { return Dictionaries.TaxSchema.GetAllActive().Count() > 1; }
        }

        /// <summary>
        /// Minimal processing context used by post-correction actions: it carries the folio,
        /// workstation and notifications manager. OrderDetails is always null and the other members
        /// keep their defaults unless a processor sets them.
        /// </summary>
        private class FolioCorrectionProcessorContext : IPaymentProcessingContext
        {
            public FolioCorrectionProcessorContext(FolioViewModel folio, CurrentWorkstation currentWorkstation, NotificationsManager notificationsManager)
            {
                Folio = folio;
                CurrentWorkstation = currentWorkstation;
                NotificationsManager = notificationsManager;
            }

            public string Message { get; set; }

            public ICommand[] CustomCommands { get; set; }

            public CurrentWorkstation CurrentWorkstation { get; }

            public NotificationsManager NotificationsManager { get; }

            public FolioViewModel Folio { get; }

            public bool ShowCardInput { get; set; }

            public string CardNo { get; set; }

            public TransactionViewModel[] OrderDetails => null;

            public decimal? MaxAmount { get; set; }
        }
    }
}
