/*
 * Edit view model for an invoice whose transaction lines can be added, deleted and grouped. It
 * wraps Model.Items in a nested collection of transaction view models and keeps
 * Model.LocalCurrencyBalance as the sum of their amounts. The balance is recomputed when a line is
 * removed from that collection or when an InvoiceAmountChangedEvent arrives on the local
 * aggregator. Grouping sends the invoice and the selected lines to the folio service as a
 * background operation, then replaces the model with the returned invoice.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Invoice.Events;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Prism.Commands;
using Quirco.Common.Infrastructure;
using Quirco.Common.Infrastructure.Exceptions;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Common.Accounting.Invoice
{
    public class NonStrictInvoiceEditViewModel : InvoiceEditViewModel
    {
        private NamedCommand _cmdGroupItems;
        private NamedCommand _cmdGroupItemsByCodeAndName;

        public NamedCommand CmdGroupItems
        {
            get
            {
                // Both grouping commands send the currently selected lines and differ only in the
                // GroupByCodeAndName flag, which is false here.
                return _cmdGroupItems ?? (_cmdGroupItems = new NamedCommand("Group selected".Loc(),
                               new DelegateCommand(() => CmdGroupItemsExecute(false),
                                   CmdGroupItemsCanExecute)
                               ).WithToolTip("Combines selected transactions into one, adding quantity and price".Loc())
                       );
            }
        }

        public NamedCommand CmdGroupItemsByCodeAndName
        {
            get
            {
                // The title is read from the invoice type once, when the command is first created,
                // so it does not follow later changes of the type's grouping mode.
                return _cmdGroupItemsByCodeAndName ?? (_cmdGroupItemsByCodeAndName = new NamedCommand(
                               GetGroupTitle(),
                               new DelegateCommand(() => CmdGroupItemsExecute(true),
                                   CmdGroupItemsCanExecute)
                               ).WithToolTip("Groups all transactions by code and name (quantity and price are summed up)".Loc())
                       );
            }
        }

        /// <summary>
        /// Maps the invoice type's auto-grouping mode to a label. Any value not listed throws
        /// ArgumentOutOfRangeException, and InvoiceType must already be set.
        /// </summary>
        public string GetGroupTitle()
        {
            switch (InvoiceType.AutoGroupTransactionsType)
            {
                case AutoGroupTransactionsType.CodeAndNameAndPrice:
                    return "Group by code, name and price".Loc();
                case AutoGroupTransactionsType.CodeOnly:
                    return "Group by code";
                case AutoGroupTransactionsType.CodeAndName:
                    return "Group by code and name".Loc();
                case AutoGroupTransactionsType.CodeAndPrice:
                    return "Group by code, name and price".Loc();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }


        private NestedObservableCollectionEx<Entities.InvoiceTransaction, InvoiceTransactionViewModel> _items;

        [ChildViewModel]
        public NestedObservableCollectionEx<Entities.InvoiceTransaction, InvoiceTransactionViewModel> Items
        {
            get
            {
                // Built once over Model.Items: ViewModelBuilder wraps each entity and ModelBuilder
                // supplies new rows. OnModelUpdated makes sure the wrapped list exists.
                if (_items == null)
                {
                    _items = new NestedObservableCollection<Entities.InvoiceTransaction, InvoiceTransactionViewModel>(Model.Items, ViewModelBuilder, ModelBuilder);
                    _items.CollectionChanged += (sender, args) =>
                    {
                        // Only Remove actions trigger a recompute from this handler.
                        if (args.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
                        {
                            UpdateBalance();
                        }
                    };
                }
                return _items;
            }
            set
            {
                // A collection assigned here is used as is, because the Remove handler is attached
                // only to a collection the getter creates. Assigning null makes the next read
                // rebuild from Model.Items.
                _items = value;
                OnPropertyChanged(() => Items);
            }
        }


        /// <summary>
        /// Manual numbering requires an invoice type whose NumberTemplate is null or empty. A
        /// missing invoice type disables it.
        /// </summary>
        public override bool AllowNumberEdit => InvoiceType != null && string.IsNullOrEmpty(InvoiceType.NumberTemplate);


        /// <summary>
        /// Created once and shared by every transaction view model this class builds.
        /// </summary>
        private TransactionNameTemplateBuilder _templatesBuilder;

        public void CmdGroupItemsExecute(bool groupByCode)
        {
            // The service call is made while the arguments are evaluated, so the request captures
            // the selection at that moment. On success the returned invoice replaces the model and
            // HasChanges is set. A failure goes to OnError with no operation.
            Context.TaskManager.Execute(
                new Operation<Entities.Invoice>(
                    "Group transactions".Loc(),
                    Folio.FolioService.GroupInvoiceTransactionsAsync(
                        new GroupInvoiceTransactionsRequest
                        {
                            Invoice = Model,
                            GroupByCodeAndName = groupByCode,
                            TransactionsToGroup = Items.SelectedItems.OfType<InvoiceTransactionViewModel>().Select(t => t.Model).ToList()
                        }
                        ), true
                    ),
                m =>
                {
                    UpdateModel(m);
                    HasChanges = true;
                }, ex => OnError(null, ex)
                );
        }

        public bool CmdGroupItemsCanExecute()
        {
            // Always enabled, even when nothing is selected.
            return true;
        }

        public NonStrictInvoiceEditViewModel(FolioViewModel folio, Entities.Invoice model, ViewModelContext context, Quirco.Common.Infrastructure.ModelMap modelMap)
            : base(folio, model, context, modelMap)
        {
            // The payload is not used; every notification recomputes the total from all lines.
            LocalEventAggregator.GetEvent<InvoiceAmountChangedEvent>().Subscribe(
                (r) => UpdateBalance());
        }

        private Entities.InvoiceTransaction ModelBuilder()
        {
            // New rows start in the property's local currency for both currency fields, with a
            // quantity of 1.
            return new InvoiceTransaction
            {
                CurrencyId = Context.CurrentProperty.LocalCurrencyId,
                LocalCurrencyId = Context.CurrentProperty.LocalCurrencyId,
                Count = (decimal)1.0
            };
        }

        private InvoiceTransactionViewModel ViewModelBuilder(Entities.InvoiceTransaction invoiceTransaction)
        {
            // A line taken from another folio is matched among the shared folios by id, giving
            // null if none matches. A line without a SourceFolioId uses this invoice's folio.
            var sourceFolio = invoiceTransaction.SourceFolioId.HasValue
                ? Folio.GetSharedFolios().FirstOrDefault(sf => sf.Id == invoiceTransaction.SourceFolioId.Value)
                : Folio;

            return new InvoiceTransactionViewModel(
                LocalEventAggregator,
                Dictionaries,
                Folio.FolioService,
                invoiceTransaction,
                sourceFolio,
                this,
                GetTemplatesBuilder()
                );
        }

        private TransactionNameTemplateBuilder GetTemplatesBuilder()
        {
            // Built from InvoiceType.TransactionNameTemplates on first use, so later changes to
            // the templates are not picked up.
            return _templatesBuilder ?? (_templatesBuilder = new TransactionNameTemplateBuilder(InvoiceType.TransactionNameTemplates));
        }

        protected override void OnModelUpdated()
        {
            if (Model.Items == null)
            {
                // Guarantees a list before the base reacts, so the Items collection always has
                // something to wrap.
                Model.Items = new System.Collections.Generic.List<Entities.InvoiceTransaction>();
            }
            base.OnModelUpdated();
        }

        protected override void UpdateBalance()
        {
            // The total is summed from the view models, not the entities; for example, lines of
            // 100 and -30 give 70. Balance is cleared after the new total is written.
            Model.LocalCurrencyBalance = Items.Sum(itm => itm.Amount);
            Balance = null;
        }

        protected override ObservableCollection<ICommand> BuildCommands(ObservableCollection<ICommand> commands)
        {
            // Item commands come first, then the grouping commands, and the base appends its own
            // commands after them, which fixes their order in the list.
            commands.Add(Items.CmdAddItem);
            commands.Add(Items.CmdDeleteSelectedItem);

            commands.Add(CmdGroupItems);
            commands.Add(CmdGroupItemsByCodeAndName);

            return base.BuildCommands(commands);
        }
    }
}
