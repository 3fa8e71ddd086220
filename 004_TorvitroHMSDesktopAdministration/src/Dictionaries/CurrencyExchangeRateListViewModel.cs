/*
 * Edits currency exchange rates for the current property as dated, open-ended records. Selecting a
 * row copies its base currency, currency and rate into editor fields. CmdChangeCurrencyRate then
 * closes the open rate for that pair and appends a new one starting on the property's current
 * date, or rewrites it if it already starts that day. A default collection view hides closed rates
 * unless ShowInactive is set. Loading and saving are scoped to the current property's id.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Notifications;
using Quirco.SimpleLocalizer;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class CurrencyExchangeRateListViewModel : DictionaryListViewModel<CurrencyExchangeRateViewModel, CurrencyExchangeRate>
    {
        private readonly IAdministrationServiceAsync _adminService;

        public CurrencyExchangeRateListViewModel(
            IAdministrationServiceAsync adminService,
            ViewModelContext context,
            AdministrationModuleViewModel navigationManager
            )
            : base(navigationManager, context)
        {
            _adminService = adminService;
        }

        private NamedCommand _cmdChangeCurrencyRate;
        private System.ComponentModel.ICollectionView _filteredCollection;
        private bool _showInactive;
        /// <summary>
        /// Toggling this re-filters the view immediately; setting the same value again does
        /// nothing.
        /// </summary>
        public bool ShowInactive
        {
            get
            {
                return _showInactive;
            }
            set
            {
                if (_showInactive == value) return;
                _showInactive = value;
                OnPropertyChanged("ShowInactive");
                FilteredCollection.Refresh();
            }
        }

        public System.ComponentModel.ICollectionView FilteredCollection
        {
            get
            {
                if (_filteredCollection == null)
                {
                    // Created on first access over this list itself, so the view and the list
                    // share the same items.
                    _filteredCollection = CollectionViewSource.GetDefaultView(this);
                    // Items that are not rate view models always pass. A rate passes when
                    // ShowInactive is true or when it has no EndDateTime, meaning it is still
                    // open.
                    _filteredCollection.Filter = new Predicate<object>(o => !(o is CurrencyExchangeRateViewModel) || ShowInactive || !((CurrencyExchangeRateViewModel)o).EndDateTime.HasValue);
                }
                return _filteredCollection;
            }
        }

        public NamedCommand CmdChangeCurrencyRate
        {
            // Created lazily. Its enabled state comes from CmdChangeCurrencyRateCanExecute.
            get { return _cmdChangeCurrencyRate ?? (_cmdChangeCurrencyRate = new NamedCommand("Set exchange rate".Loc(), new Prism.Commands.DelegateCommand(CmdChangeCurrencyRateExecute, CmdChangeCurrencyRateCanExecute))); }
        }

        protected override Operation<List<CurrencyExchangeRate>> GetAllTask()
        {
            return new Operation<List<CurrencyExchangeRate>>("Loading the exchage courses".Loc(), _adminService.GetAllCurrencyExchangeRatesAsync(Context.SecurityContext.CurrentPropertyId));
        }

        protected override Operation<List<CurrencyExchangeRate>> SaveTask()
        {
            return new Operation<List<CurrencyExchangeRate>>("Save changes".Loc(), _adminService.SaveCurrencyExchangeRatesAsync(GetChangedModels(), Context.SecurityContext.CurrentPropertyId));
        }

        protected override Operation<List<CurrencyExchangeRate>> RefreshAllTask()
        {
            // Refreshing just reloads through GetAllTask; there is no separate refresh call.
            return GetAllTask();
        }

        protected override void OnSaveSuccess(List<CurrencyExchangeRate> obj)
        {
            base.OnSaveSuccess(obj);
            // Shown after the base success handling, with no check of the returned list.
            Context.NotificationsManager.Show(NotificationLevel.Success, "Recounting of transactions".Loc(), "Recounting of transactions for the new course is finished".Loc());
        }

        private decimal _exchangeRate;
        public decimal ExchangeRate
        {
            get { return _exchangeRate; }
            set
            {
                _exchangeRate = value;
                OnPropertyChanged("ExchangeRate");
            }
        }

        /// <summary>
        /// Базовая валюта
        /// </summary>
        private CurrencyViewModel _baseCurrency;

        public CurrencyViewModel BaseCurrency
        {
            get
            {
                return _baseCurrency;
            }
            set
            {
                _baseCurrency = value;
                OnPropertyChanged("BaseCurrency");
                // Re-evaluates the command, because it needs both currencies to be set.
                CmdChangeCurrencyRate?.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Валюта, которая конвертируется в базовую
        /// </summary>
        private CurrencyViewModel _currency;

        public CurrencyViewModel Currency
        {
            get
            {
                return _currency;
            }
            set
            {
                _currency = value;
                OnPropertyChanged("Currency");
                CmdChangeCurrencyRate?.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Values are read once up front, so the whole edit uses the same snapshot of the editor
        /// fields.
        /// </summary>
        private void CmdChangeCurrencyRateExecute()
        {
            var baseCurrency = BaseCurrency;
            var currency = Currency;
            var newRateValue = ExchangeRate;

            var addingExchangeRateViewModel =
                this.FirstOrDefault(c => 
                    c.BaseCurrencyId == baseCurrency?.Id
                    && c.CurrencyId == currency?.Id 
                    && !c.EndDateTime.HasValue);

            // A new record is made when the pair has no open rate, or when its open rate started
            // on a different day. For example, a rate opened on the 1st and edited on the 5th gets
            // EndDateTime 5th, and a new rate starts on the 5th. A rate opened on the 5th is
            // simply overwritten.
            if (addingExchangeRateViewModel == null || addingExchangeRateViewModel.StartDateTime != Context.CurrentProperty.CurrentDate)
            {
                if (addingExchangeRateViewModel != null)
                    addingExchangeRateViewModel.EndDateTime = Context.CurrentProperty.CurrentDate;

                addingExchangeRateViewModel = AddNewItem();
                // The command is only enabled when both currencies are set.
                addingExchangeRateViewModel.BaseCurrencyId = baseCurrency.Id;
                addingExchangeRateViewModel.CurrencyId = currency.Id;
                addingExchangeRateViewModel.StartDateTime = Context.CurrentProperty.CurrentDate;
                addingExchangeRateViewModel.EndDateTime = null;
            }

            addingExchangeRateViewModel.ExchangeRate = newRateValue;

            // Needed so that a rate closed above leaves the view when ShowInactive is off.
            FilteredCollection.Refresh();
        }

        private bool CmdChangeCurrencyRateCanExecute()
        {
            return BaseCurrency != null && Currency != null;
        }

        /// <summary>
        /// Uses the first newly selected rate. When there is none, the editor fields are filled
        /// from null ids and the rate is reset to 0.
        /// </summary>
        protected override void OnSelectedItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            base.OnSelectedItemsChanged(sender, e);
            var exdr = e.NewItems?.OfType<CurrencyExchangeRateViewModel>().FirstOrDefault();

            BaseCurrency = Dictionaries.Currency.Get(exdr?.BaseCurrencyId);
            Currency = Dictionaries.Currency.Get(exdr?.CurrencyId);
            ExchangeRate = exdr?.ExchangeRate ?? 0;

            CmdChangeCurrencyRate?.RaiseCanExecuteChanged();
        }

        protected override CurrencyExchangeRateViewModel BuildViewModel(CurrencyExchangeRate model)
        {
            return new CurrencyExchangeRateViewModel(model, Context);
        }

        public override System.Collections.ObjectModel.ObservableCollection<ICommand> InitializeCommands(System.Collections.ObjectModel.ObservableCollection<ICommand> commands)
        {
            // Removes the inherited add command from the returned list. Rows are created only
            // through AddNewItem inside CmdChangeCurrencyRateExecute.
            var initializedCommands = base.InitializeCommands(commands);

            if (initializedCommands.Contains(CmdAdd))
            {
                initializedCommands.Remove(CmdAdd);
            }

            return initializedCommands;
        }
    }
}
