using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Prism.Commands;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Permissions;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Infrastructure.Security;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Operations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;
using Torvitro.HMS.BL.Contracts;

namespace Torvitro.HMS.Desktop.Common.Accounting.Invoice
{
    using Invoice = Torvitro.HMS.Entities.Invoice;

    /// <summary>
    /// Модель отображающая информацию о счете (финансовом документе)
    /// </summary>
    public sealed class InvoiceViewModel : ContextAwareViewModel<Invoice>
    {
        #region Поля

        /// <summary>
        /// Остаток к оплате
        /// </summary>
        private MoneyViewModel _balance;

        /// <summary>
        /// ModelViewModel для формирования информации об изменениях модели
        /// </summary>
        private TorvitroEntityViewModel<TorvitroEntity> _changesViewModel;

        /// <summary>
        /// Команда удаления
        /// </summary>
        private NamedCommand _cmdDelete;

        /// <summary>
        /// Команда редактирования
        /// </summary>
        private NamedCommand _cmdEdit;

        /// <summary>
        /// Команда оплаты
        /// </summary>
        private NamedCommand _cmdPay;

        /// <summary>
        /// Команда печати
        /// </summary>
        private NamedCommand _cmdPrint;

        /// <summary>
        /// Диаппазон
        /// </summary>
        private DateRangeViewModel _dateRange;

        /// <summary>
        /// Выбран ли счет в интерфейсе
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// Строки счета
        /// </summary>
        private List<TransactionViewModel> _items;

        /// <summary>
        /// Проводки привязанные к данному счету
        /// </summary>
        private List<TransactionViewModel> _transactions;

        /// <summary>
        /// Остаток к оплате в валюте счета
        /// </summary>
        private MoneyViewModel _balanceCurrency;

        /// <summary>
        /// На основании какого счета он был выставлен
        /// </summary>
        private InvoiceViewModel _baseInvoice;

        #endregion

        #region Конструктор

        /// <summary>
        /// Создает инстанс <see cref="InvoiceViewModel"/>
        /// </summary>
        public InvoiceViewModel(FolioViewModel folio, ViewModelContext context, Invoice model)
            : base(context)
        {
            // Folio is set before UpdateModel because the lazy members such as Transactions and
            // Items read Folio, and a base-class update may raise property changes that reach
            // them.
            Folio = folio;
            UpdateModel(model);
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Gets or sets Id
        /// </summary>
        public long Id
        {
            get { return Model.Id; }
            set
            {
                if (Model.Id == value)
                    return;
                Model.Id = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets a value indicating whether object is from root folio
        /// </summary>
        public bool FromRootFolio { get { return Folio.IsRoot; } }

        /// <summary>
        /// Полный номер счета
        /// </summary>
        public long FullNo { get { return Id; } }

        /// <summary>
        /// Gets a value indicating whether is payed invoice
        /// </summary>
        public bool IsPayed { get { return Model.IsPayed; } }

        /// <summary>
        /// Период времени
        /// </summary>
        public DateRangeViewModel DateRange { get { return _dateRange ?? (_dateRange = new DateRangeViewModel(Model.DateRange)); } }

        /// <summary>
        /// Дата оплаты
        /// </summary>
        public DateTime? PaymentDate
        {
            get
            {
                var transactions = Transactions;
                if (transactions == null) return null;
                // The first non-revenue transaction that is not a correction counts as the
                // payment, so a refund or storno entry never sets the payment date. Order follows
                // Folio.Transactions.
                var payTransaction =
                    transactions.FirstOrDefault(t => !t.TransactionCode.IsRevenue && t.CorrectionKind == CorrectionKind.None);
                return payTransaction == null ? (DateTime?) null : payTransaction.CreatedDate;
            }
        }

        /// <summary>
        /// Остаток к оплате
        /// </summary>
        public MoneyViewModel Balance
        {
            // A missing local balance shows as zero in the local currency. The value is cached on
            // first read, so a later change to the model's balance is not reflected here.
            get { return _balance ?? (_balance = new MoneyViewModel(Dictionaries, Model.LocalCurrencyBalance ?? 0.0M, Model.LocalCurrencyId)); }
        }

        /// <summary>
        /// Gets Остаток к оплате в валюте счета
        /// </summary>
        public MoneyViewModel BalanceCurrency
        {
            get
            {
                // A currency balance exists only when the invoice currency is set and differs from
                // the local one. Otherwise the last cached value, initially null, is returned.
                if (Model.CurrencyId != null && Model.CurrencyId != Model.LocalCurrencyId)
                    _balanceCurrency = new MoneyViewModel(Dictionaries, Model.Amount.GetValueOrDefault(), Model.CurrencyId.Value);
                return _balanceCurrency;
            }
        }

        /// <summary>
        /// Gets or sets Вид счета
        /// </summary>
        public InvoiceTypeViewModel InvoiceType
        {
            get { return Dictionaries.InvoiceType.Get(Model.InvoiceTypeId); }
            set
            {
                // A null value always goes through and stores 0 as the type id, even when the id
                // is already 0.
                if (value == null || Model.InvoiceTypeId != value.Id)
                {
                    Model.InvoiceTypeId = value?.Model.Id ?? 0;                    
                    OnPropertyChanged();
                }

            }
        }

        /// <summary>
        /// Gets or sets Status - состояние счета
        /// </summary>
        public InvoiceStatus Status
        {
            // Model.Status is stored in entity form and parsed on every read; the setter compares
            // and assigns the enum to it directly.
            get { return EntityEnum<InvoiceStatus>.Parse(Model.Status); }
            set
            {
                if (Model.Status == value)
                    return;
                Model.Status = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets Номер бланка для печати
        /// </summary>
        public String GenericNo
        {
            get { return Model.GenericNo; }
            set
            {
                if (Model.GenericNo == value)
                    return;
                Model.GenericNo = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is selected
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // There is no equality check, so setting the same value again still raises both
                // the property change and SelectionChanged.
                _isSelected = value;
                OnPropertyChanged();
                OnSelectionChanged();
            }
        }

        /// <summary>
        /// Gets or sets Notes
        /// </summary>
        public String Notes
        {
            get { return Model.Notes; }
            set
            {
                Model.Notes = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Folio для которого создан данный счет
        /// </summary>
        public FolioViewModel Folio { get; private set; }

        /// <summary>
        /// Gets Контейнер для информации о создании изменения модели
        /// </summary>
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public TorvitroEntityViewModel<TorvitroEntity> ChangesViewModel
        {
            get
            {
                if (_changesViewModel == null && Model != null)
                {
                    _changesViewModel = new TorvitroEntityViewModel<TorvitroEntity>(Context);
                    _changesViewModel.UpdateModel(Model);
                }
                return _changesViewModel;
            }
        }

        /// <summary>
        /// Gets Проводки привязанные к данному счету
        /// </summary>
        public List<TransactionViewModel> Transactions
        {
            get
            {
                // Built once from the folio's transactions that reference this invoice by Equals.
                // Transactions added to the folio later are not picked up by this instance.
                return _transactions ??
                       (_transactions = new List<TransactionViewModel>(Folio.Transactions.Where(t => t.Invoice != null && Equals(t.Invoice))));
            }
        }

        /// <summary>
        /// Gets Строки счета
        /// </summary>
        public List<TransactionViewModel> Items
        {
            get
            {
                // Each line is wrapped in a proxy that uses the owning folio's tax schema. The
                // list is cached, so later edits to Model.Items are not shown.
                return _items ?? (_items = new List<TransactionViewModel>(Model.Items.Select(i => new InvoiceTransactionProxyViewModel(this, Folio.Model.TaxSchemaId, i, Context)).Cast<TransactionViewModel>()));
            }
        }

        /// <summary>
        /// Команда вывода на печать
        /// </summary>
        public NamedCommand CmdPrint
        {
            get { return _cmdPrint ?? (_cmdPrint = new NamedCommand(SimpleLocalizerMixin.Loc("CmdToPrint"), new DelegateCommand(CmdPrintExecute, CmdPrintCanExecute)).WithIcon("\xf02f")); }
        }

        /// <summary>
        /// Команда редактирования
        /// </summary>
        public NamedCommand CmdEdit
        {
            get { return _cmdEdit ?? (_cmdEdit = new NamedCommand(SimpleLocalizerMixin.Loc("CmdEdit"), new DelegateCommand(CmdEditExecute, CmdEditCanExecute)).WithIcon("\xf040")); }
        }

        /// <summary>
        /// Команда оплаты
        /// </summary>
        public NamedCommand CmdPay
        {
            get { return _cmdPay ?? (_cmdPay = new NamedCommand(SimpleLocalizerMixin.Loc("CmdPay"), new DelegateCommand(CmdPayExecute, CmdPayCanExecute)).WithIcon("\xf0d6")); }
        }

        /// <summary>
        /// Gets Команда удаления счета
        /// </summary>
        public NamedCommand CmdDelete
        {
            // The tooltip is computed once when the command is first built, from the Strict flag
            // and type at that moment. Deletion is allowed only from the root folio.
            get { return _cmdDelete ?? (_cmdDelete = new NamedCommand(SimpleLocalizerMixin.Loc("Delete"), new DelegateCommand(CmdDeleteExecute, () => Folio.IsRoot)).WithIcon("\xF014").WithToolTip(GetDeleteTooltip()).WithKind(CommandKind.Cancel).WithIconOnly()); }
        }

        private string GetDeleteTooltip()
        {
            // Non-strict documents are simply removed. Strict ones are disbanded and their
            // transactions return to the main folio, with an extra warning when the type uses
            // detailed fiscalization.
            if (!Model.Strict)
                return SimpleLocalizerMixin.Loc("Removes a document from folio");
            if (InvoiceType.DetailedFiscalization)
                return SimpleLocalizerMixin.Loc("Disband the document, returning all transactions to the main folio. After deletion, it will be impossible to fiscalize the refund! Therefore, if you need to make a refund, use the payment correction before deleting the invoice");
            return SimpleLocalizerMixin.Loc("Disband the document, returning all transactions to the main folio.");
        }
        #endregion

        #region Методы

        /// <summary>
        /// Можно ли выполнить команду печати
        /// </summary>
        private bool CmdPrintCanExecute()
        {
            return InvoiceType.PrintableForm != null;
        }

        /// <summary>
        /// Команда печати
        /// </summary>
        private void CmdPrintExecute()
        {
            // Printing always goes through the root folio, even for an invoice of a child folio.
            Folio.GetRootFolio().GetInvoicePrintingForm(InvoiceType.PrintableForm, this).PrintForm();
            // если это первая печать, то меняем его статус на [Распечатан]
            if (Status == InvoiceStatus.New)
            {
                // если это первая печать и является документом строго отчетности, помечаем документ как использованный
                if (InvoiceType.RequiresBlank)
                    Model.InvoiceBlank?.SetStatus(InvoiceBlankStatus.Printed, Model, DateTime.Now);

                // The status changes only on the first print. Later prints from Printed or any
                // other state leave status and blank untouched. HasChanges marks the folio for
                // saving.
                Status = InvoiceStatus.Printed;
                Folio.HasChanges = true;
            }
        }

        /// <summary>
        /// Команда удаления счета и проводок по данному счету
        /// </summary>
        private void CmdDeleteExecute()
        {
            // By default the blank keeps its status. It is marked spoiled only when the user picks
            // that choice in the three-way dialog.
            var blankAction = InvoiceBlankAction.LeaveBlankStatus;

            // если документ принадлежит строгой отчетности и используется
            if (InvoiceType.RequiresBlank && Model.InvoiceBlank != null &&
                Model.InvoiceBlank.Status != InvoiceStatus.New)
            {
                var confirm =
                    Context.ModalDialogService.ShowDialog(new CancellableConfirmDialogViewModel(
                        SimpleLocalizerMixin.Loc("Delete document"),
                        SimpleLocalizerMixin.Loc("A document will be deleted")  + " " + GenericNo + ". " +
                        SimpleLocalizerMixin.Loc("Mark a document template condition"),
                        SimpleLocalizerMixin.Loc("A document can be reused"),
                        SimpleLocalizerMixin.Loc("A document template is spoiled"),
                        SimpleLocalizerMixin.Loc("Cancel")));

                // Any result other than Cancel or NotOk, meaning the "can be reused" choice, falls
                // through with LeaveBlankStatus.
                switch (confirm)
                {
                    case CancellableConfirmResult.Cancel:
                        return;
                    case CancellableConfirmResult.NotOk:
                        blankAction = InvoiceBlankAction.ChangeBlankStatus;
                        break;
                }
            }
            else
            {
                var confirm =
                    Context.ModalDialogService.ShowDialog(new ConfirmDialogViewModel(
                        SimpleLocalizerMixin.Loc("Delete document"),
                        SimpleLocalizerMixin.Loc("Are you sure you want to delete the document?") + " " + GenericNo + "? " +
                        SimpleLocalizerMixin.Loc("Operation can not be cancelled"),
                        SimpleLocalizerMixin.Loc("Delete"),
                        SimpleLocalizerMixin.Loc("Cancel")));
                // Only an explicit true confirms. A null dialog result, such as one closed without
                // choosing, cancels the deletion.
                if (confirm != true)
                    return;
            }

            new NotifyableOperationsManager<FolioOperationResponse>(Context.TaskManager,
                Context.ModalDialogService, c => { }).ExecuteConfirmableOperationWithNoPayload(
                    nc =>
                    new Operation<FolioOperationResponse>(SimpleLocalizerMixin.Loc("Delete a financial document"),
                        Folio.FolioService.CancelInvoiceAsync(new FolioServiceRequestWithContainer<Invoice>(Folio.Owner.PropertyId, Folio.Owner.Model, Model, nc), blankAction),
                        false),
                    m =>
                        {
                            // The owner is refreshed from the server response. If the response
                            // reports the data was not saved, the owner stays marked as changed so
                            // it can be saved later.
                            Folio.Owner.UpdateModel(m.Model);
                            Folio.InvoiceChanged();
                            Folio.Owner.HasChanges = !m.DataSaved;
                        },
                    ex => false);
        }

        /// <summary>
        /// Выполняет инвалидацию команд
        /// </summary>
        private void InvalidateCommands()
        {
            // CmdPrint is not refreshed here because its availability depends only on the invoice
            // type.
            CmdEdit.RaiseCanExecuteChanged();
            CmdDelete.RaiseCanExecuteChanged();
            CmdPay.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Событие выбора Счета
        /// </summary>
        public event EventHandler<InvoiceSelectionEventArgs> SelectionChanged;

        /// <summary>
        /// Вызов события выбора счета
        /// </summary>
        private void OnSelectionChanged()
        {
            var handler = SelectionChanged;
            if (handler != null)
            {
                handler(this, new InvoiceSelectionEventArgs(this));
            }
        }

        /// <summary>
        /// true - можно выполнить оплату счета
        /// </summary>
        private bool CmdPayCanExecute()
        {
            // Payment is allowed only from the root folio, for an invoice that is neither
            // cancelled nor paid.
            return Folio.IsRoot && Status != InvoiceStatus.Cancelled && !IsPayed;
        }

        /// <summary>
        /// Команда на оплату 
        /// </summary>
        private void CmdPayExecute()
        {
            Folio.AddInvoicePayment(Model);
            InvalidateCommands();
        }

        /// <summary>
        /// true - Команда на редактирование
        /// </summary>
        private bool CmdEditCanExecute()
        {
            // A paid strict invoice is editable only with the Folio_EditPayedInvoice permission.
            // Non-strict or unpaid invoices need no permission. Cancelled invoices and child
            // folios never allow editing.
            return Folio.IsRoot && Status != InvoiceStatus.Cancelled && 
                (!Model.Strict || !IsPayed || Context.SecurityContext.CurrentPrincipal.CheckPermission(TorvitroPermission.Folio_EditPayedInvoice) == PermissionEvaluationResult.Permit);
        }

        /// <summary>
        /// Команда редактирования
        /// </summary>
        private void CmdEditExecute()
        {
            InvoiceEditViewModel editModel;

            // Strict and non-strict documents use different edit dialogs that share the owner's
            // model map.
            if (Model.Strict)
                editModel = new StrictInvoiceEditViewModel(Folio, Model, Context, Folio.Owner.ModelMap);
            else
                editModel = new NonStrictInvoiceEditViewModel(Folio, Model, Context, Folio.Owner.ModelMap);

            var confirm = Context.ModalDialogService.ShowDialog(editModel);
			// Only an explicit true confirms. False or null leaves folio and commands unchanged.
			if (confirm == true)
			{
                Folio.InvoiceChanged();
                InvalidateCommands();
			}
		}

        #endregion

        /// <summary>
        /// Gets or sets На основании какого счета он был выставлен
        /// </summary>
        public InvoiceViewModel BaseInvoice
        {
            get
            {
                if (_baseInvoice == null && Model.BasedOnInvoice != null)
                {
                    // The base invoice is wrapped with this invoice's folio, not necessarily the
                    // folio it was issued in.
                    _baseInvoice = new InvoiceViewModel(Folio, Context, Model.BasedOnInvoice);
                }
                return _baseInvoice;
            }

            set
            {
                // The cached view model, the referenced model and the id are kept in step; null
                // clears all three.
                _baseInvoice = value;
                Model.BasedOnInvoice = value?.Model;
                Model.BasedOnInvoiceId = value?.Model?.Id;
                OnPropertyChanged();
            }
        }

        public long? BasedOnInvoiceId
        {
            get { return Model.BasedOnInvoiceId; }
        }

        /// <summary>
        /// Gets строка беля на экран с данными по счету
        /// </summary>
        public string DisplayString
        {
            get { return GenericNo + @" [" + Status.Code + "] " + InvoiceType.Name; }
        }

        /// <summary>
        /// Gets вывод в строку Кода вида счета
        /// </summary>
        public string InvoiceTypeName
        {
            get
            {
                // Invoices from a child folio carry that folio's name so they can be told apart in
                // a combined list.
                if (!FromRootFolio) return InvoiceType.Name + " (" + Folio.Name + ")";
                return InvoiceType.Name;
            }
        }
    }
}
