/*
 * Collects the options for printing a folio and, on confirmation, turns them into data the caller
 * reads back. The constructor picks the first active printable form of the requested type, starts
 * with all transactions and preselects pockets. Just before confirming, OnBeforeConfirm writes an
 * explicit Word choice into the selected form. Unless all transactions are used, it also snapshots
 * either the folio's selected transactions or the remaining ones into SelectedTransactions, which
 * otherwise stays null.
 */
namespace Torvitro.HMS.Desktop.Common.Accounting.Dialogs
{
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;

	using Torvitro.HMS.Desktop.Common.Accounting.Folio;
	using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
	using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
	using Torvitro.HMS.Entities.Dictionaries;

	using Quirco.Common.Mvvm.Dialogs;
	using Quirco.Common.Mvvm.ViewModels.Attributes;
	using Quirco.SimpleLocalizer;

	public class PrintFolioDialogViewModel : ConfirmDialogViewModel
	{
		private readonly ViewModelContext _context;
		private readonly FolioViewModel _folio;

		private bool _includeCorrections;
		private ObservableCollection<FolioPocketViewModel> _selectedPockets;
		private PrintableFormViewModel _selectedPrintableFormViewModel;
		private bool _useAllTransactions;
		private bool _useNotSelectedTransactions;
		private bool? _openAsWordDocument;
		private PrintableFormDtoType _printableFormType;
		private bool _useSelectedTransactions;
		private List<TransactionViewModel> _selectedTransactions;
		private bool _includeGroupTransactionContents;

		public PrintFolioDialogViewModel(ViewModelContext context, FolioViewModel folio, PrintableFormDtoType printableFormType)
			: base(SimpleLocalizerMixin.Loc("Print folio"), string.Empty, SimpleLocalizerMixin.Loc("Save and print"), SimpleLocalizerMixin.Loc("Cancel"))
		{
			this._context = context;
			this._folio = folio;
			this._printableFormType = printableFormType;
			this._selectedPrintableFormViewModel = this.AvailablePrintableFormViewModels.FirstOrDefault();
			this.UseAllTransactions = true;
			this.IncludeCorrections = false;

			// The flag becomes true as soon as any pocket has a standard pocket, even if none of
			// them prints by default, and then nothing may be preselected. The folio's default
			// pocket is added only when no pocket has a standard pocket.
			var isSelectedPocket = false;
			foreach (var folioPocket in folio.AvailablePockets)
			{
				var standardFolioPocketViewModel = folioPocket.StandardFolioPocket;
				if (standardFolioPocketViewModel == null)
				{
					continue;
				}

				isSelectedPocket = true;
				if (standardFolioPocketViewModel.IsPrintingByDefault)
				{
					this.SelectedPockets.Add(folioPocket);
				}
			}

			if (isSelectedPocket == false)
			{
				this.SelectedPockets.Add(folio.DefaultPocket);
			}
		}

		protected override void OnBeforeConfirm()
		{
			base.OnBeforeConfirm();

			// A null override means the Word option was never set in the dialog, so the form keeps
			// its own OpenInWord value.
			if (this._openAsWordDocument != null &&
				this.SelectedPrintableFormViewModel != null)
			{
				this.SelectedPrintableFormViewModel.OpenInWord = this._openAsWordDocument.Value;
			}

			if (this._useAllTransactions == false)
			{
				if (this._useSelectedTransactions)
				{
					// The transactions are copied at confirmation time, so later changes to the
					// folio's selection do not reach the printout.
					this._selectedTransactions = new List<TransactionViewModel>(this._folio.SelectedTransactions);
				}
				else
				{
					// Takes the folio transactions that are not in the current selection, in the
					// folio's own order.
					this._selectedTransactions = new List<TransactionViewModel>(this._folio.Transactions.Where(t => this._folio.SelectedTransactions.Contains(t) == false));
				}
			}
		}
		
		public bool UseAllTransactions
		{
			get
			{
				return this._useAllTransactions;
			}

			set
			{
				if (this._useAllTransactions == value)
				{
					return;
				}

				this._useAllTransactions = value;
				this.OnPropertyChanged("UseAllTransactions");
			}
		}

		public bool UseSelectedTransactions
		{
			get
			{
				return this._useSelectedTransactions;
			}

			set
			{
				if (this._useSelectedTransactions == value)
				{
					return;
				}

				this._useSelectedTransactions = value;
				this.OnPropertyChanged("UseSelectedTransactions");
			}
		}

		public bool UseNotSelectedTransactions
		{
			get
			{
				return this._useNotSelectedTransactions;
			}

			set
			{
				if (this._useNotSelectedTransactions == value)
				{
					return;
				}

				this._useNotSelectedTransactions = value;
				this.OnPropertyChanged("UseNotSelectedTransactions");
			}
		}

		public List<TransactionViewModel> SelectedTransactions
		{
			get
			{
				return this._selectedTransactions;
			}
		}

		public bool IncludeGroupTransactionContents
		{
			get
			{
				return this._includeGroupTransactionContents;
			}

			set
			{
				this._includeGroupTransactionContents = value;
				this.OnPropertyChanged("IncludeGroupTransactionContents");
			}
		}

		public FolioViewModel Folio
		{
			get { return this._folio; }
		}

		public ObservableCollection<FolioPocketViewModel> SelectedPockets
		{
			get
			{
				// Created on first read; the constructor fills it before returning.
				if (this._selectedPockets == null)
				{
					this._selectedPockets = new ObservableCollection<FolioPocketViewModel>();
				}

				return this._selectedPockets;
			}
		}

		[AffectedByProperties(nameof(SelectedPrintableFormViewModel))]
		public bool OpenAsWordDocument
		{
			get
			{
				// Until a value is set, this mirrors the selected form's OpenInWord, or false with
				// no form. Once set, the stored value wins even after the form changes.
				if (this._openAsWordDocument == null)
				{
					return this.SelectedPrintableFormViewModel != null && this.SelectedPrintableFormViewModel.OpenInWord;
				}

				return this._openAsWordDocument.Value;
			}

			set
			{
				this._openAsWordDocument = value;
				this.OnPropertyChanged("OpenAsWordDocument");
			}
		}

		public bool IncludeCorrections
		{
			get
			{
				return this._includeCorrections;
			}

			set
			{
				if (this._includeCorrections == value)
				{
					return;
				}

				this._includeCorrections = value;
				this.OnPropertyChanged("IncludeCorrections");
			}
		}

		public IEnumerable<PrintableFormViewModel> AvailablePrintableFormViewModels
		{
			get
			{
				// Re-queried on every read, keeping only active forms whose DtoType matches the
				// type given to the constructor.
				return this._context.Dictionaries.PrintableForm.GetAllActive().Where(a => a.DtoType == this._printableFormType);
			}
		}

		public PrintableFormViewModel SelectedPrintableFormViewModel
		{
			get
			{
				// Setting null only makes the next read fall back to the first available form, so
				// this returns null only when no matching form exists.
				if (this._selectedPrintableFormViewModel == null)
				{
					this._selectedPrintableFormViewModel = this.AvailablePrintableFormViewModels.FirstOrDefault();
				}

				return this._selectedPrintableFormViewModel;
			}

			set
			{
				if (this._selectedPrintableFormViewModel == value)
				{
					return;
				}

				this._selectedPrintableFormViewModel = value;
				this.OnPropertyChanged("SelectedPrintableFormViewModel");
			}
		}
	}
}
