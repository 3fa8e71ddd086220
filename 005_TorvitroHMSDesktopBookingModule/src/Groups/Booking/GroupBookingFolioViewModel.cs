/*
 * Drives the folio screen of a group booking by specializing the shared auto-transfer folio view
 * model for a GroupBookingViewModel owner. Most behaviour reads live state from that owner: its
 * quota for stay days and service ranges, its company profiles and reservation folios for transfer
 * targets and fiscal buyer data, and its model for error recovery and print logging. The payment
 * and revenue code lists are filtered once, on first read, and then cached. The constructor sets
 * the feature flags before loading the folio model. Permission sets tie each folio and
 * auto-transfer command to group-booking permissions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using DevExpress.Mvvm;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Availability;
using Torvitro.HMS.BL.Contracts.Groups;
using Torvitro.HMS.BL.Contracts.Services;
using Torvitro.HMS.Desktop.Common.Accounting.AutoTransfer;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Folio.Payments;
using Torvitro.HMS.Desktop.Common.Accounting.Invoice;
using Torvitro.HMS.Desktop.Common.Accounting.Services;
using Torvitro.HMS.Desktop.Common.Accounting.Shared;
using Torvitro.HMS.Desktop.Common.Booking.Shared;
using Torvitro.HMS.Desktop.Infrastructure.PrintableForm;
using Torvitro.HMS.Desktop.Common.Accounting.Dialogs;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Common.Booking.Quotas;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.DeviceIntergration.Fiscals;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Configuration;
using Quirco.Common.Infrastructure.Exceptions;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Reporting;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule.Groups.Booking
{
	/// <summary>
	/// Представляет фолио бронирования в рамках группового бронирования.
	/// </summary>
	public sealed class GroupBookingFolioViewModel : FolioWithAutoTransferViewModel<GroupBookingViewModel, GroupBookingModel>
	{
		[ChildViewModel(TrackInChangesAndErrorTracker = false)]
		public override ObservableCollection<TransactionCodeViewModel> AvailablePaymentCodes
		{
			get
			{
				// The list is filtered once and cached, using the owner status at first read.
				// Later status changes do not re-filter it. Non-cash codes are kept only when
				// CanAcceptNonCashPayments allows them at first read.
				if (_availablePaymentCodes == null)
				{
					_availablePaymentCodes = FilterTransactionCodes(
						base.AvailablePaymentCodes, isRevenue: false, ownerStatus: Owner.Status,
						canAcceptNonCashPayments: CanAcceptNonCashPayments());
				}

				return _availablePaymentCodes;
			}
		}

		/// <summary>
		/// Within a single transaction, correcting or deleting lists only the matching correct or
		/// delete permission, without the general folio change permission.
		/// </summary>
		protected override FolioCommandPermissions GetTransactionLevelPermissions()
		{
			return new FolioCommandPermissions
			{
				CmdCorrectTransactionPermission = new[] { TorvitroPermission.GroupBooking_Folio_CorrectTransactions },
				CmdDeleteTransactionPermission = new[] { TorvitroPermission.GroupBooking_Folio_DeleteTransactions }
			};
		}

		/// <summary>
		/// At folio level, the correct and delete commands list both GroupBooking_Folio_Change and
		/// their specific permission, while the other commands list only the change permission.
		/// </summary>
		protected override FolioCommandPermissions GetFolioLevelPermissions()
		{
			return new FolioCommandPermissions
			{
				CmdAddChargePermission = new[] { TorvitroPermission.GroupBooking_Folio_Change },
				CmdAddPaymentPermission = new[] { TorvitroPermission.GroupBooking_Folio_Change },
				CmdCorrectTransactionPermission = new[] { TorvitroPermission.GroupBooking_Folio_Change, TorvitroPermission.GroupBooking_Folio_CorrectTransactions },
				CmdDeleteTransactionPermission = new[] { TorvitroPermission.GroupBooking_Folio_Change, TorvitroPermission.GroupBooking_Folio_DeleteTransactions },
				CmdChangeCommentPermissions = new[] { TorvitroPermission.GroupBooking_Folio_Change }
			};
		}

		[ChildViewModel(TrackInChangesAndErrorTracker = false)]
		public override ObservableCollection<TransactionCodeViewModel> AvailableRevenueCodes
		{
			get
			{
				// Revenue counterpart of the payment list, filtered with isRevenue true and cached
				// the same way on first read.
				if (_availableRevenueCodes == null)
				{
					_availableRevenueCodes = FilterTransactionCodes(
						base.AvailableRevenueCodes, isRevenue: true, ownerStatus: Owner.Status,
						canAcceptNonCashPayments: CanAcceptNonCashPayments());
				}

				return _availableRevenueCodes;
			}
		}

		#region private fields

		/// <summary>
		/// Both caches stay null until their property is first read; after that the same filtered
		/// collection instance is returned.
		/// </summary>
		private ObservableCollection<TransactionCodeViewModel> _availablePaymentCodes;
		private ObservableCollection<TransactionCodeViewModel> _availableRevenueCodes;

		#endregion

		/// <summary>
		/// The pocket view, future transactions and dry-run auto-transfer flags are assigned before
		/// UpdateModel loads the folio, so they are already set during that load.
		/// </summary>
		public GroupBookingFolioViewModel(GroupBookingViewModel owner, Folio model, ViewModelContext context,
		                                  IFolioServiceAsync folioService, IReportFactory reportFactory,
		                                  PaymentProcessorFactory paymentProcessorFactory)
			: base(owner, folioService, context, PrintableFormDtoType.GroupBookingInfo, reportFactory, paymentProcessorFactory)
		{
			HasPocketView = true;
			SupportsFutureTransactions = true;
			DryRunAutotransfer = true;
			UpdateModel(model);
		}

		#region Implementation of FolioViewModel abstracts

		/// <summary>
		/// Transfer targets come in a fixed order: the base list, then the company profile folio,
		/// then the paying company folio, then one entry per reservation folio. Null profiles or
		/// folios are skipped. As an iterator, the method reads the owner again on each
		/// enumeration.
		/// </summary>
		protected override IEnumerable<FolioInfoViewModel> GetAvailableDestinationFolios()
		{
			foreach (var folio in base.GetAvailableDestinationFolios())
				yield return folio;

			if (Owner.CompanyProfileId?.Folio != null)
				yield return new FolioInfoViewModel(Owner.CompanyProfileId.Folio, Context);

			if (Owner.PayingCompanyProfileId?.Folio != null)
				yield return new FolioInfoViewModel(Owner.PayingCompanyProfileId.Folio, Context);

			if (Owner.Model.ReservationFolios != null)
			{
				foreach (var resFolioModel in Owner.Model.ReservationFolios)
				{
					yield return new FolioInfoViewModel(new SmallFolioViewModel(resFolioModel, Context), Context);
				}
			}
		}

		/// <summary>
		/// The pockets and group-content choice picked in the print dialog are passed into the
		/// group booking form, and the print log request is built from the owner.
		/// </summary>
		protected override Torvitro.HMS.Desktop.Infrastructure.PrintableForm.PrintableFormDto CreatePrintableForm(PrintFolioDialogViewModel printDialog, List<TransactionViewModel> transactions)
		{
			Torvitro.HMS.Desktop.Infrastructure.PrintableForm.PrintableFormDto printForm = new GroupBookingPrintableFormDto(
				printDialog.SelectedPrintableFormViewModel, Context, ReportFactory, Owner,
				transactions, printDialog.SelectedPockets, printDialog.IncludeGroupTransactionContents);
			printForm.PrintFormRequest = printForm.PrintFormLogRequest<GroupBookingModel>(Owner);

			return printForm;
		}

		public override IStayDateRangeInfo[] StayIntervals
		{
			get
			{
				// Stay days run from the later of the property's current date and the quota
				// arrival. For example, with arrival on the 10th, departure on the 12th and a
				// current date of the 9th, this gives three nights: the 10th, 11th and 12th. Without a
				// quota there are no stay days.
				if (Owner.Quota == null)
					return base.StayIntervals;

				var startDate = Context.CurrentProperty.CurrentDate > Owner.Quota.ArrivalDate
					                ? Context.CurrentProperty.CurrentDate
					                : Owner.Quota.ArrivalDate;
				var endDate = Owner.Quota.DepartureDate;

				// Math.Max keeps the capacity from going negative when the start is after the
				// departure date; the loop then never runs and an empty array is returned.
				var intervals = new List<IStayDateRangeInfo>(Math.Max(0, (int) ((endDate - startDate).TotalDays + 1)));
				for (var day = startDate.Date; day <= endDate; day = day.AddDays(1))
				{
					// Each interval covers one calendar day and ends one millisecond before the
					// next midnight. For example, the 10th gives 10th 00:00:00.000 to 10th
					// 23:59:59.999, charged per Night.
					intervals.Add(new TimelineRepresentation(new StayDateRange(day, day.AddDays(1).AddMilliseconds(-1)),
					                                         StayChargeUnit.Night));
				}

				return intervals.ToArray();
			}
		}

		/// <summary>
		/// Per instruction, annulling, deleting and editing each list their own permission, and
		/// adding is given an empty permission array.
		/// </summary>
		protected override AutoTransferCommandPermissions GetInstructionLevelAutoTransferPermissions()
		{
			return new AutoTransferCommandPermissions
			       {
				       CmdAddPermission = new Permission[0],
				       CmdAnnulatePermission = new[] { TorvitroPermission.GroupBooking_AutoTransferInstruction_Annulate },
				       CmdDeletePermission = new[] { TorvitroPermission.GroupBooking_AutoTransferInstruction_Delete },
				       CmdEditPermission = new[] { TorvitroPermission.GroupBooking_AutoTransferInstruction_Modify }
			       };
		}

		/// <summary>
		/// At folio level, all four auto-transfer commands list the single GroupBooking_Modify
		/// permission.
		/// </summary>
		protected override AutoTransferCommandPermissions GetFolioLevelAutoTransferPermissions()
		{
			return new AutoTransferCommandPermissions
			       {
				       CmdAddPermission = new[] { TorvitroPermission.GroupBooking_Modify },
				       CmdAnnulatePermission = new[] { TorvitroPermission.GroupBooking_Modify },
				       CmdDeletePermission = new[] { TorvitroPermission.GroupBooking_Modify },
				       CmdEditPermission = new[] { TorvitroPermission.GroupBooking_Modify }
			       };
		}

		/// <summary>
		/// A validation fault for the group booking is handled here and returns true. The owner is
		/// reloaded from the first entity carried in the fault, and the message is shown as an
		/// error. If the fault carries no entities, First throws. Any other exception goes to the
		/// base handler.
		/// </summary>
		protected override bool FolioOperationErrorHandler(Exception arg)
		{
			var validationFaultEx = arg as FaultException<ValidationFault<GroupBookingModel>>;
			if (validationFaultEx != null)
			{
				((ViewModel<GroupBookingModel>) Owner).UpdateModel(
					validationFaultEx.Detail.Entities.First());

				Context.NotificationsManager.Show(NotificationLevel.Error,
				                                  "ValidationError".Loc(),
				                                  validationFaultEx.Message);
				return true;
			}

			return base.FolioOperationErrorHandler(arg);
		}

		/// <summary>
		/// Whatever type the base sets is replaced, so every instruction created from this folio is
		/// of type IncludedIn.
		/// </summary>
		protected override AutoTransferInstruction CreateAutoTransferInstruction()
		{
			var atiModel = base.CreateAutoTransferInstruction();

			atiModel.InstructionType = AutoTransferInstructionType.IncludedIn;
			return atiModel;
		}

		#endregion

		/// <summary>
		/// The composite prints the invoice first, then the base invoice under the "Base" label
		/// when one exists, then the group booking form. The booking form gets all folio
		/// transactions, no pocket selection and no group transaction contents.
		/// </summary>
		public override PrintableFormDto GetInvoicePrintingForm(PrintableFormViewModel printableForm,
		                                                     InvoiceViewModel invoiceViewModel)
		{
			var invoicePrintingForm = new PrintableInvoiceFormDto(printableForm, Context, ReportFactory, invoiceViewModel);

			PrintableFormDto bookingForm = new GroupBookingPrintableFormDto(printableForm, Context, ReportFactory, Owner,
			                                                                     Transactions, null, false);

			var compositePrintForm = new CompositePrintableForm(printableForm, Context, ReportFactory);
			compositePrintForm.Forms.Add(invoicePrintingForm);
			if (invoiceViewModel.BaseInvoice != null)
			{
				compositePrintForm.Forms.Add(
					new PrintableInvoiceFormDto(printableForm, Context, ReportFactory, invoiceViewModel.BaseInvoice, "Base"));
			}
			compositePrintForm.Forms.Add(bookingForm);
			compositePrintForm.PrintFormRequest = compositePrintForm.PrintFormLogRequest<GroupBookingModel>(Owner);
			return compositePrintForm;
		}


		public override bool SupportsServiceItems => true;

		public override ServiceItemAddViewModel BuildServiceItemAddViewModel()
		{
			// The unit is Day if any contract item of the quota uses a daily rate; otherwise, or
			// with no quota, it is Night.
			var isDaily = Owner.Quota?.ContractItems.Any(ci => Dictionaries.Rate.Get(ci.Rate?.Id).StayChargeUnit == StayChargeUnit.Day) ?? false;
			var stayChargeUnit = isDaily ? StayChargeUnit.Day:StayChargeUnit.Night;

			// The quota range is extended by one day so the departure day is included. It is then
			// cut to start no earlier than the current property date, and split using the
			// property's check-in and check-out times for the chosen unit. Without a quota no range
			// is offered.
			var stayDateRanges = Owner.Quota?.DateRange.Model.Clone().ExtendEnd(TimeSpan.FromDays(1))
			                          .LimitTo(new DateRange(Context.CurrentProperty.CurrentDate, DateTime.MaxValue))
			                          .BuildStayDateRanges(stayChargeUnit, Context.CurrentProperty.Model.GetCheckinTime(stayChargeUnit),
			                                               Context.CurrentProperty.Model.GetCheckoutTime(stayChargeUnit))
			                          .Select(dr =>
			                                  new TimelineRepresentation(new StayDateRange(dr, dr.Type),
			                                                             stayChargeUnit)).ToArray() ?? new TimelineRepresentation[0];


			// The cast to BookingModuleViewModelContext throws if the context is of another type.
			// The new service item starts with the owner event's services discount.
			var serviceItemVM = new ServiceItemAddViewModel(Context, new AddServiceRequest(),
			                                                FolioService, Owner.Model, ((BookingModuleViewModelContext) Context).AvailabilityService,
			                                                stayDateRanges)
				                    {
					                    ServiceItem = { Discount = Owner.Event.ServicesDiscount }
				                    };

			// The first range that is not an early check-in or late check-out is preselected; if
			// every range is one, null is passed.
			serviceItemVM.SetSelectedItem(stayDateRanges.FirstOrDefault(dr => !dr.EarlyInLateOut));
			return serviceItemVM;
		}

		protected override void PostProcessFiscalRequest(IFiscalPrinterRequest request, Transaction tran)
		{
			base.PostProcessFiscalRequest(request, tran);

			// The transaction's pocket is found by its FolioPocketId and mapped to its standard
			// pocket. Buyer data is added only when that standard pocket is paid by the company or
			// the paying company; otherwise the request keeps what the base set.
			var tranPocket = Pockets.FirstOrDefault(p => p.Id==tran.FolioPocketId);

			var stdPocket = Dictionaries.StandardFolioPocket.Get(tranPocket?.StandardFolioPocketId);

			if (stdPocket != null && (stdPocket.FolioPocketPayer == StandardFolioPocketPayer.Company
			                          || stdPocket.FolioPocketPayer == StandardFolioPocketPayer.PayingCompany))
			{
				var companyProfile = (stdPocket.FolioPocketPayer == StandardFolioPocketPayer.Company)
					                     ? Owner.CompanyProfileId
					                     : Owner.PayingCompanyProfileId;

				// A company-paid pocket whose owner has no matching company profile blocks
				// fiscalization with a known error.
				if (companyProfile == null)
					throw new KnownException("Фискализация невозможна",
					                         "Приём фискализируемой оплаты невозможен: у кармана не задан плательщик (компания или компания-плательщик)",
					                         KnownFaultType.Error);

				// The setting defaults to false, so a payer with no tax number blocks
				// fiscalization unless the configuration turns that check off.
				bool dontRequireTin = ConfigurationManager.Get("Fiscalization:DontRequireTIN", false);

				if (string.IsNullOrEmpty(companyProfile.TaxIdentificationNumber) && !dontRequireTin)
				{
					throw new KnownException("Фискализация невозможна",
					                         "Приём фискализируемой оплаты невозможен: у плательщика '"
					                         + companyProfile.NameOnFolio + "' не задан ИНН",
					                         KnownFaultType.Error);
				}

				// The recipient's account and bank come from the business unit of the transaction;
				// if none matches, both fields are set to null.
				var businessUnit = Dictionaries.BusinessUnit.FirstOrDefault(bu => bu.Id == tran.BusinessUnitId);

				request.Check.Contragent.Name = companyProfile.NameOnFolio;
				request.Check.Contragent.Inn = companyProfile.TaxIdentificationNumber;
				request.Check.Contragent.ZipCode = companyProfile.LegalAddressZip;
				request.Check.Contragent.City = companyProfile.Ogrn;
				request.Check.Contragent.Country = companyProfile.Kpp;
				request.Check.Contragent.Address = companyProfile.LegalAddress;
				request.Check.Contragent.BankName = companyProfile.BankName;
				request.Check.Contragent.BankAccountNumber = companyProfile.PaymentAccount;

				request.Check.Recipient.PaymentAccount = businessUnit?.PaymentAccount;
				request.Check.Recipient.BankName = businessUnit?.BankName;
			}
		}
	}
}
