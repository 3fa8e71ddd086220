/*
 * A dialog view model for editing one auto-transfer instruction on a folio, passing its apply
 * callback to the base dialog operation. It turns the instruction's stored dates into choices from
 * the folio's stay intervals. Choosing a destination folio loads that folio's pockets
 * asynchronously. A validation fault from applying is written back into the data context and shown
 * as an error. Transfer target types are computed once and then cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Shared;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Entities;
using Quirco.Common.Entities;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.WPF.Controls;
using Quirco.SimpleLocalizer;
using Quirco.Common.Mvvm.Notifications;

namespace Torvitro.HMS.Desktop.Common.Accounting.AutoTransfer
{
	public class AutoTransferInstructionEditViewModel : FolioDialogOperationViewModel<AutoTransferInstructionViewModel>
	{
		/// <summary>
		/// Optional; null when no transactions are passed, and read only by TransferTargets.
		/// </summary>
		private readonly List<Transaction> _transactions;
		/// <summary>
		/// Filled on the first read of TransferTargets and never reset, so later changes to the
		/// transactions are not reflected.
		/// </summary>
		List<DictionaryEnumItem<AutoTransferTargetType, string>> _transferTargets;


		public virtual bool ShowDates {  get { return true; } }

		public AutoTransferInstructionEditViewModel(FolioViewModel folio, AutoTransferInstructionViewModel dataContext,
			Func<FolioDialogOperationViewModel<AutoTransferInstructionViewModel>, AutoTransferInstructionViewModel, Func<Exception, bool>, bool> applyAction, List<Transaction> transactions = null)
			: base(folio, dataContext, applyAction)
		{
			_transactions = transactions;
		}

		public IStayDateRangeInfo[] AvailableDates
		{
			get { return Folio.StayIntervals; }
		}

		public long? DestinationFolioId
		{
			get { return DataContext.DestinationFolioId; }
			set
			{
				DataContext.DestinationFolioId = value;
				// Clearing the destination skips the load, so the previously loaded pockets and
				// selected pocket stay as they were.
				if (DataContext.DestinationFolioId.HasValue)
				{
					Folio.GetFolioInfoAsync(DataContext.DestinationFolioId.Value, OnDestinationFolioInfoLoaded);
				}
				OnPropertyChanged("DestinationFolioId");
			}
		}

		private void OnDestinationFolioInfoLoaded(List<FolioInfo> obj)
		{
			// Single throws unless the lookup returns exactly one folio info.
			var folioInfo = obj.Single();
			DataContext.AvailableDestinationPockets = folioInfo.Pockets.Select(pocket => new FolioPocketInfoViewModel(pocket, Context.Dictionaries)).ToList();
			// Preselects the first pocket; First throws if the destination folio has no pockets.
			DataContext.DestinationPocket = DataContext.AvailableDestinationPockets.First();
		}

		public IStayDateRangeInfo DateFrom
		{
			// Matches on the exact start date, so the getter returns null when no stay interval
			// starts on the model's DateFrom.
			get { return Folio.StayIntervals.FirstOrDefault(s => s.DateFrom == DataContext.Model.DateFrom); }
			set { DataContext.Model.DateFrom = value.DateFrom; OnPropertyChanged("DateFrom"); }
		}

		public IStayDateRangeInfo DateTo
		{
			get { return Folio.StayIntervals.FirstOrDefault(s => s.DateTo == DataContext.Model.DateTo); }
			set { DataContext.Model.DateTo = value.DateTo; OnPropertyChanged("DateTo"); }
		}

		public System.ComponentModel.ICollectionView AvailableTransactionCodes
		{
			get { return Dictionaries.RevenueTransactionCode; }
		}

		public override string Title
		{
			get { return "Change autotransfer instruction".Loc(); }
		}

		protected override string GetSaveCommandName()
		{
			return "CmdSave".Loc();
		}

		protected override bool OnApplyException(Exception arg)
		{
			// Handles only validation faults for auto-transfer instructions; returning false
			// leaves any other exception unhandled here.
			var fault = arg as FaultException<ValidationFault<AutoTransferInstruction>>;
			if (null == fault)
			{
				return false;
			}

			DataContext.UpdateModel(fault.Detail.Entities.First());
			Context.NotificationsManager.Show(NotificationLevel.Error, "ValidationError".Loc(), fault.Message);

			return true;
		}

		public List<DictionaryEnumItem<AutoTransferTargetType, string>> TransferTargets
		{
			get
			{
				if (null != _transferTargets) return _transferTargets;

				if (_transactions != null)
				{
					// If any passed transaction is Scheduled, only the Transaction target is
					// offered. For example, three transactions with one Scheduled give a one-item
					// list, while null or none Scheduled give every enum value.
					if (_transactions.Any(t => t.Status == (string)(EntityEnum<TransactionStatus>)TransactionStatus.Scheduled))
						_transferTargets = DictionaryRegistryHelper.GetEnumValuePairs<AutoTransferTargetType>()
							.Where(x => x.Key == AutoTransferTargetType.Transaction)
							.ToList();
					else
						_transferTargets = DictionaryRegistryHelper.GetEnumValuePairs<AutoTransferTargetType>();
				}
				else _transferTargets = DictionaryRegistryHelper.GetEnumValuePairs<AutoTransferTargetType>();

				return _transferTargets;
			}
		}
	}
}
