/*
 * Wraps a folio pocket entity as a view model for the accounting UI, exposing its name, payer,
 * credit limit and several local-currency balances. Transactions are built lazily from the model's
 * non-deleted transactions. Balance switches between a live forecast sum and the model's stored
 * balance, depending on the parent folio's ShowForecast flag. Several MoneyViewModel values are
 * cached in fields after their first successful read, and only the credit limit cache is ever
 * reset. The drag-and-drop handlers accept every drop and do nothing on drag in or out.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.AutoTransfer;
using Torvitro.HMS.Desktop.Common.Accounting.Invoice;
using Torvitro.HMS.Desktop.Common.Accounting.Shared.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;

using Quirco.Common.Entities;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.WPF.Behaviours;

using System.Windows;
using System.Collections.ObjectModel;

using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio
{
	public class FolioPocketViewModel : ContextAwareViewModel<FolioPocket>, IHasDisplayName, IBalanceAndLimitViewModel, IDragDropHandler
	{
		private readonly ObservableCollection<InvoiceViewModel> _invoices;
		private List<TransactionViewModel> _transactions;
		private MoneyViewModel _balance;
		private MoneyViewModel _balanceWithoutPreauth;
		private MoneyViewModel _factBalanceWithoutPreauth;
		private MoneyViewModel _creditLimitAmount;

		public FolioViewModel FolioViewModel { get; }

		public FolioPocketViewModel(FolioViewModel folioViewModel, FolioPocket pocket,
			ViewModelContext context,
			ObservableCollection<InvoiceViewModel> invoices)
			: base(context)
		{
			FolioViewModel = folioViewModel;
			// Balance reads ShowForecast on every get, so a toggle on the parent must re-raise
			// Balance here for bindings to refresh. The lambda captures this pocket, so the
			// parent's event keeps a reference to it.
			FolioViewModel.PropertyChanged += (sender, args) =>
			{
				if (args.PropertyName == "ShowForecast")
				{
					this.OnPropertyChanged("Balance");
				}
			};

			_invoices = invoices;
			UpdateModel(pocket);
		}

		public string Name
		{
			get { return Model.Name; }
			set
			{
				if (Model.Name == value)
				{
					return;
				}

				Model.Name = value;
				OnPropertyChanged("Name");
			}
		}

		public long Id
		{
			get { return Model.Id; }
			set
			{
				if (Model.Id == value)
				{
					return;
				}

				Model.Id = value;
				OnPropertyChanged("Id");
			}
		}

		public bool IsNonCashTransfer
		{
			get { return Model.IsNonCashTransfer; }
			set
			{
				Model.IsNonCashTransfer = value;
				OnPropertyChanged("IsNonCashTransfer");
			}
		}

		public long? PayerAccountId
		{
			get { return Model.PayerAccountId; }
			set
			{
				Model.PayerAccountId = value;
				OnPropertyChanged("PayerAccountId");
			}
		}

		public string PayerAccountName
		{
			get { return Model.PayerAccountName; }
		}

		public StandardFolioPocketViewModel StandardFolioPocket
		{
			get { return Context.Dictionaries.StandardFolioPocket.Get(Model.StandardFolioPocketId); }
		}

		public long? StandardFolioPocketId {
			get { return Model.StandardFolioPocketId; }
		}

		/// <summary>
		/// A null transaction list gives 0 even for the fact path, although that path reads only
		/// the stored balance and preauthorizations.
		/// </summary>
		public decimal GetTransactionsSum(bool includeForecast)
		{
			if (Model.Transactions == null)
			{
				return 0;
			}
			if (!includeForecast)
			{
				return GetFactBalance();
			}
			return GetForecastBalance();
		}

		[ChildViewModel]
		public List<TransactionViewModel> Transactions
		{
			get
			{
				if (_transactions == null)
				{
					if (Model.Transactions == null)
					{
						return null;
					}
					_transactions = new List<TransactionViewModel>(Model.Transactions.Count);
					// Deleted transactions are skipped and the rest are ordered by ScheduledDate,
					// then CreatedDate. The capacity still counts the deleted ones.
					foreach (var tranModel in (from t in Model.Transactions where !t.IsDeleted orderby t.ScheduledDate, t.CreatedDate select t))
					{
						InvoiceViewModel invoice = null;
						if (tranModel.Invoice != null)
						{
							// Transactions sharing an invoice that Equals an earlier one in this
							// pocket reuse that earlier InvoiceViewModel, so each distinct invoice
							// gets one view model. The search covers only this pocket's list built
							// so far.
							invoice = _transactions.FirstOrDefault(t => t.Invoice != null && t.Invoice.Model.Equals(tranModel.Invoice))?.Invoice
								?? new InvoiceViewModel(FolioViewModel, Context, tranModel.Invoice);
						}
						_transactions.Add(new TransactionViewModel(this, tranModel, Context, invoice));
					}
				}
				return _transactions;
			}
		}

		[ChildViewModel]
		public MoneyViewModel Balance
		{
			get
			{
				if (FolioViewModel.ShowForecast)
				{
					// The forecast sum is recomputed on every read and never cached. A null
					// Transactions list gives a zero balance.
					var sum = Transactions?.Sum(t => t.LocalCurrencyAmount);
					if (sum == null)
					{
						return new MoneyViewModel(Dictionaries, 0, LocalCurrencyId);
					}
					return new MoneyViewModel(Dictionaries, sum.Value, LocalCurrencyId);
				}

				// The stored balance is cached on first read and is not refreshed if
				// Model.LocalCurrencyBalance changes later.
				return _balance ?? (_balance = new MoneyViewModel(Dictionaries, Model.LocalCurrencyBalance, LocalCurrencyId));
			}
		}

		[ChildViewModel]
		public MoneyViewModel BalanceWithoutPreauth
		{
			get
			{
				if (_balanceWithoutPreauth == null && Model != null)
				{
					// When there is no preauthorization amount, null is returned without caching,
					// so the next read tries again. Otherwise the value depends on Balance in the
					// current forecast mode and then stays cached: Balance 500 with preauth 120
					// gives 380.
					var sum = FolioViewModel.Model.GetActivePreauthorizationsAmount(Model.Id);
					if (sum == null)
					{
						return null;
					}
					return _balanceWithoutPreauth = new MoneyViewModel(Dictionaries, Balance.Amount - sum.Value, LocalCurrencyId);
				}
				return _balanceWithoutPreauth;
			}
		}

		[ChildViewModel]
		public MoneyViewModel FactBalanceWithoutPreauth
		{
			get
			{
				if (_factBalanceWithoutPreauth == null && Model != null)
				{
					return _factBalanceWithoutPreauth = new MoneyViewModel(Dictionaries, GetFactBalance(), LocalCurrencyId);
				}
				return _factBalanceWithoutPreauth;
			}
		}

		private decimal GetFactBalance()
		{
			var preauthAmount = FolioViewModel.Model.GetActivePreauthorizationsAmount(Model.Id);
			var balance = Model.LocalCurrencyBalance;
			// With preauth 50 on a stored balance of 300 this gives 250, but a null preauth amount
			// gives 0 rather than the balance.
			return (preauthAmount.HasValue ? balance - preauthAmount.GetValueOrDefault() : (decimal?) null).GetValueOrDefault();
		}

		private decimal GetForecastBalance()
		{
			if (Transactions == null)
			{
				return 0;
			}

			var sum = FolioViewModel.Model.GetActivePreauthorizationsAmount(Model.Id);
			// For auto-transfer folios, ShowForecast is forced to true while summing and then
			// restored to its earlier value. This way the folio's transaction amounts are read in
			// forecast mode.
			var autotransferFolio = FolioViewModel as IFolioWithAutoTransferViewModel;
			var isShow = FolioViewModel.ShowForecast;
			if (autotransferFolio != null)
			{
				FolioViewModel.ShowForecast = true;
			}
			// The sum is taken over the folio's transaction list filtered by FolioPocketId, not
			// over this pocket's Transactions. It includes child amounts.
			var balance = FolioViewModel.Transactions.Where(t => t.Model.FolioPocketId == Model.Id).Sum(t => t.LocalCurrencyAmountWithChildren);
			var result = (sum.HasValue ? balance - sum.GetValueOrDefault() : (decimal?) null).GetValueOrDefault();
			if (autotransferFolio != null)
			{
				FolioViewModel.ShowForecast = isShow;
			}
			return result;
		}

		[ChildViewModel]
		public MoneyViewModel CreditLimitAmount
		{
			get
			{
				if (!Model.CreditLimitAmount.HasValue)
				{
					return null;
				}
				// No limit yields null and nothing is cached. Once a limit exists, the wrapper is
				// cached until SetCreditLimitAmount clears it.
				return _creditLimitAmount ?? (_creditLimitAmount = new MoneyViewModel(Dictionaries, Model.CreditLimitAmount.Value, LocalCurrencyId));
			}
		}

		public decimal CachedBalance
		{
			get { return Model.LocalCurrencyBalance; }
		}

		public void SetCreditLimitAmount(decimal? amount)
		{
			Model.CreditLimitAmount = amount;
			// Clearing the cache makes the next read of CreditLimitAmount rebuild the wrapper from
			// the new amount.
			_creditLimitAmount = null;
			OnPropertyChanged("CreditLimitAmount");
		}

		public string DisplayName
		{
			// Always shows the stored model balance, whatever the forecast mode.
			get { return $"{Name} ({CachedBalance})"; }
		}

		internal FolioPocketInfoViewModel GetFolioInfoViewModel()
		{
			return new FolioPocketInfoViewModel(new FolioPocketInfo
			{
				FolioPocketId = Id,
				Name = Name,
				StandardFolioPocketId = StandardFolioPocketId,
				LocalCurrencyBalance = Model.LocalCurrencyBalance,
				CreditLimitAmount = Model.CreditLimitAmount,
			}, Context.Dictionaries);
		}

		public FolioPocketSummary FolioPocketSummary
		{
			get { return Model.Summary; }
		}

		public void DraggedIn(IDataObject data)
		{
		}

		public void DraggedOut(IDataObject data)
		{
		}

		public bool AcceptsDrop(IDataObject data)
		{
			return true;
		}

		public override string ToString()
		{
			// Appends the payer account in parentheses when it has a name, for example "Main
			// (Payer)". Otherwise only the pocket name is returned.
			if (!string.IsNullOrEmpty(PayerAccountName))
			{
				return Name + " (" + PayerAccountName + ")";
			}
			return Name;
		}
	}
}
