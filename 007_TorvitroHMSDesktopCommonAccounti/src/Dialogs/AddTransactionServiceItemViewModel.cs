/*
 * Edits one TransactionDetails line in an add-transaction dialog. The chosen service item is kept
 * only as an id and is looked up in the dictionaries on each read. Choosing an item clears the
 * price and the cached variant list, then selects the item's default variant. That variant's
 * setter writes the variant id, the currency and, for custom-price variants, the price into the
 * model. Every quantity change, from a binding or from the plus and minus commands, goes through
 * one setter that limits marked items and asks for a QR mark. Total is recomputed from the price,
 * the quantity and the discount.
 */
namespace Torvitro.HMS.Desktop.Common.Accounting.Dialogs
{
	using System.Collections.ObjectModel;
	using System.Linq;
	using System.Windows;

	using Torvitro.HMS.BL.Contracts.Folio;
	using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
	using Torvitro.HMS.Desktop.Infrastructure.ViewModels;

	using Prism.Commands;
	using Quirco.Common.Mvvm.Commands;
	using Quirco.Common.Mvvm.ViewModels.Attributes;
	using Quirco.SimpleLocalizer;

	public sealed class AddTransactionServiceItemViewModel : ContextAwareViewModel<TransactionDetails>
	{
		/// <summary>
		/// Only the id is stored; ServiceItem resolves it through Dictionaries each time it is
		/// read.
		/// </summary>
		private long? _serviceItemId;
		private ObservableCollection<ServiceItemVariantViewModel> _serviceItemVariants;
		private ServiceItemVariantViewModel _serviceItemVariant;
		private DiscountViewModel _discount;
		private NamedCommand _cmdMinus;
		private NamedCommand _cmdPlus;

		public decimal Quantity
		{
			get
			{
				return Model.Count;
			}

			set
			{
				// The ±1 cap depends on RequiresMarkingData, which is true only while the current
				// count is nonzero. Going from 0 straight to 5 is not capped, but going from 1 to
				// 2 is capped back to 1 and then returns below as unchanged.
				if (this.RequiresMarkingData && value != 0)
				{
					if (value > 1)
					{
						value = 1;
					}
					else if (value < -1)
					{
						value = -1;
					}
				}

				if (this.Model.Count == value)
				{
					return;
				}

				// The first move away from zero on a marked item opens the QR reader modally; a
				// cancelled read forces the value back to 0, so the count stays at 0.
				if (this.Model.Count == 0 && !string.IsNullOrEmpty(this.ServiceItem?.MarkingCategory))
				{
					var window = new ReadQrMarkWindow { Owner = Application.Current.MainWindow };
					if (window.ShowDialog() == true)
					{
						this.MarkingData = window.QrCode.Text;
					}
					else
					{
						value = 0;
					}
				}

				this.Model.Count = value;
				this.OnPropertyChanged("Quantity");
			}
		}

		[AffectedByProperties(nameof(Quantity))]
		public bool RequiresMarkingData => !string.IsNullOrEmpty(this.ServiceItem?.MarkingCategory) && this.Model.Count != 0;

		public string ServiceItemName => this.ServiceItem?.Name;

		public string ServiceItemCode => this.ServiceItem?.Code;

		public string ServiceItemTransactionCode => this.ServiceItem?.TransactionCode?.Code ?? this.ServiceItem?.ServiceGroup?.DefaultTransactionCode?.Code;

		public string ServiceItemVariantName => this.ServiceItemVariant?.Name;

		public string ServiceItemVariantComment => this.ServiceItemVariant?.Comment;

		public ServiceItemViewModel ServiceItem
		{
			get
			{
				return this.Dictionaries.ServiceItem.Get(this._serviceItemId);
			}

			set
			{
				if (value != null && this._serviceItemId == value.Id)
				{
					return;
				}

				// Clearing Price makes Total fall back to the new variant's price, and clearing
				// the cache makes ServiceItemVariants rebuild from the new item on its next read.
				this._serviceItemId = value?.Model.Id;
				this.Price = null;
				this.ServiceItemVariants = null;
				// The default is sought among all variants, including package-only ones that the
				// ServiceItemVariants list hides.
				this.ServiceItemVariant = value?.ServiceVariants.FirstOrDefault(v => v.IsDefault);
				this.OnPropertyChanged("ServiceItem");
			}
		}

		public string ServiceGroupName => this.ServiceItem?.ServiceGroup?.Name;

		public string MarkingData
		{
			get
			{
				return this.Model.MarkingData;
			}

			set
			{
				this.Model.MarkingData = value;
				this.OnPropertyChanged("MarkingData");
			}
		}

		public ObservableCollection<ServiceItemVariantViewModel> ServiceItemVariants
		{
			get
			{
				if (this._serviceItemVariants != null)
				{
					return this._serviceItemVariants;
				}

				// Built once per item and then cached, with package-only variants left out; null
				// while no item is chosen.
				return this.ServiceItem != null
					? (this._serviceItemVariants = new ObservableCollection<ServiceItemVariantViewModel>(
							this.ServiceItem.ServiceVariants.Where(x => !x.IsPackageOnly)))
					: null;
			}

			set
			{
				this._serviceItemVariants = value;
				this.OnPropertyChanged("ServiceItemVariants");
			}
		}

		public decimal? ServiceItemVariantPriceAmount => this.ServiceItemVariant?.Price?.Amount;

		public ServiceItemVariantViewModel ServiceItemVariant
		{
			private get
			{
				// Falls back to the variant whose id is already in the model, so a loaded model
				// shows its variant without any setter call.
				return this._serviceItemVariant ?? (this._serviceItemVariant = this.ServiceItem?.ServiceVariants.FirstOrDefault(a => a.Id == this.Model.ServiceItemVariantId));
			}

			set
			{
				if (Equals(value, this._serviceItemVariant))
				{
					return;
				}

				this._serviceItemVariant = value;
				this.Model.ServiceItemVariantId = value?.Model.Id;

				// The model keeps the variant's currency. A custom-price variant also seeds Price
				// with its list amount, while for other variants Price keeps its current value.
				if (value != null)
				{
					this.Model.CurrencyId = value.Model.CurrencyId;
					if (value.AllowCustomPrice)
					{
						this.Price = value.Price.Amount;
					}
				}

				this.OnPropertyChanged("ServiceItemVariant");
			}
		}

		public decimal? Price
		{
			get
			{
				return Model.Amount;
			}

			set
			{
				if (this.Model.Amount == value)
				{
					return;
				}

				Model.Amount = value;
				this.OnPropertyChanged("Price");
			}
		}

		public DiscountViewModel Discount
		{
			get
			{
				return this._discount;
			}

			set
			{
				this._discount = value;
				this.OnPropertyChanged("Discount");
			}
		}

		[AffectedByProperties(nameof(ServiceItemVariant), nameof(Quantity), nameof(Price), nameof(Discount))]
		public MoneyViewModel Total
		{
			get
			{
				var variant = this.ServiceItemVariant;
				if (variant == null)
				{
					return null;
				}

				// Returns null above until a variant is known. Example: with no model amount, a
				// variant price of 100, quantity 2 and a discount of 0.1, the sum is 100 × 2 × 0.9
				// = 180. The discount is applied as a fraction, and the currency is taken from the
				// variant.
				var sum = (this.Model.Amount ?? variant.Price.Amount) * this.Quantity;
				if (this._discount != null)
				{
					sum *= 1 - this._discount.DiscountAmount;
				}

				return new MoneyViewModel(this.Dictionaries, sum, variant.Price.CurrencyId);
			}
		}

		public AddTransactionServiceItemViewModel(TransactionDetails model, ViewModelContext context) : base(context)
		{
			this.UpdateModel(model);
		}

		/// <summary>
		/// Both commands are created on first read and reused afterwards.
		/// </summary>
		public NamedCommand CmdMinus => this._cmdMinus ?? (this._cmdMinus = new NamedCommand("−", new DelegateCommand(this.CmdMinusExecute)).AsCompact());

		public NamedCommand CmdPlus => this._cmdPlus ?? (this._cmdPlus = new NamedCommand("+", new DelegateCommand(this.CmdPlusExecute)).AsCompact());

		private void CmdPlusExecute()
		{
			this.Quantity++;
		}

		private void CmdMinusExecute()
		{
			this.Quantity--;
			// Stepping down from zero passes through -1 first, so for a marked item at zero the QR
			// window still opens before the count is clamped back to 0.
			if (this.Quantity < 0)
			{
				this.Quantity = 0;
			}
		}
	}
}
