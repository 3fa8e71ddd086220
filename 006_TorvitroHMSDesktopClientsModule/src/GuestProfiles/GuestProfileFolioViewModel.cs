/*
 * Specializes the profile folio view model for guest profiles. It builds printable forms for folio
 * transactions and invoices, supplies the guest's e-mail and phones as payment contacts, and
 * prepares the service and charge dialogs with guest-specific defaults. The owner guest profile
 * view model is kept for its contact and discount data. The base class receives the context's
 * report and payment processor factories.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Availability;
using Torvitro.HMS.BL.Contracts.Services;
using Torvitro.HMS.Desktop.Common.Accounting.Dialogs;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Invoice;
using Torvitro.HMS.Desktop.Common.Accounting.Services;
using Torvitro.HMS.Desktop.Common.Booking.GuestInfo;
using Torvitro.HMS.Desktop.Common.Booking.Shared;
using Torvitro.HMS.Desktop.ClientsModule.Common;
using Torvitro.HMS.Desktop.ClientsModule.GuestProfiles.PrintableForms;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.PrintableForm;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Reporting;
using Operation=Quirco.Common.Infrastructure.Operations.Operation;

namespace Torvitro.HMS.Desktop.ClientsModule.GuestProfiles
{
	/// <summary>
	/// Модель счетов гостя
	/// </summary>
	public class GuestProfileFolioViewModel : ProfileFolioViewModel<GuestProfileViewModel, GuestProfile>
	{
		private readonly GuestProfileViewModel _owner;

		public GuestProfileFolioViewModel(GuestProfileViewModel owner, Folio model, ClientsModuleViewModelContext context) 
			: base(owner, model, context, PrintableFormDtoType.GuestProfile, context.ReportFactory, context.PaymentProcessorFactory)
		{
			_owner = owner;
		}

		protected override PrintableFormDto CreatePrintableForm(PrintFolioDialogViewModel printDialog, List<TransactionViewModel> transactions)
		{
			// The report definition decides which printable form class is used.
			var reportDefinition = ReportFactory.GetReportDefinition(printDialog.SelectedPrintableFormViewModel.ReportUri);
			
			// если ViewModelType не указан в настройках формы - используем старые классы для обратной совместимости
			if (!string.IsNullOrEmpty(reportDefinition.ViewModelType))
			{
				// The type named in the form settings must resolve in the running application; if
				// it does not, printing stops with an error naming both the form and the type.
				var viewModelType = System.Type.GetType(reportDefinition.ViewModelType);
				if (viewModelType == null)
					throw new System.ApplicationException($"Форма {printDialog.SelectedPrintableFormViewModel.ReportUri}, не найден тип: {reportDefinition.ViewModelType}, обратитесь в поддержку");

				// The grouping form is used whenever a view model type is configured; unlike the
				// form below, it gets no print log request here.
				return new GuestProfilePrintableFormDtoWithGrouping(printDialog.SelectedPrintableFormViewModel, Context, Context.ReportFactory, Owner, transactions, printDialog.IncludeGroupTransactionContents, printDialog.SelectedPockets);
			}

			var pfDto = new GuestProfilePrintableFormDto(printDialog.SelectedPrintableFormViewModel, Context, Context.ReportFactory, Owner, transactions, printDialog.IncludeGroupTransactionContents, printDialog.SelectedPockets);
			// Attaches the log request built from the owner profile.
			pfDto.PrintFormRequest = pfDto.PrintFormLogRequest(Owner);
			return pfDto;
		}

		public override PrintableFormDto GetInvoicePrintingForm(PrintableFormViewModel printableForm, InvoiceViewModel invoiceViewModel)
		{
			var pfDto = new PrintableInvoiceFormDto(printableForm, Context, ReportFactory, invoiceViewModel);
			var pfGp = new GuestProfilePrintableFormDto(printableForm, Context, ReportFactory, Owner, true);

			// Forms are added in print order: the invoice, then its base invoice if one exists,
			// then the guest profile form.
			var retVal = new CompositePrintableForm(printableForm, Context, ReportFactory);
			retVal.Forms.Add(pfDto);

            // print base invoice
            if (invoiceViewModel.BaseInvoice != null)
		        retVal.Forms.Add(new PrintableInvoiceFormDto(printableForm, Context, ReportFactory, invoiceViewModel.BaseInvoice, "Base"));

			retVal.Forms.Add(pfGp);
            retVal.PrintFormRequest = retVal.PrintFormLogRequest(Owner);
			return retVal;
		}

		protected override IEnumerable<PaymentContactInfo> GetContactInfos()
		{
			// Contacts come in a fixed order: the e-mail first if it is set, then each phone with
			// a non-empty number, all under the guest's full name.
			if (!string.IsNullOrEmpty(_owner.Email))
				yield return new PaymentContactInfo(_owner.FullName, PaymentContactType.Email, _owner.Email);

			if (_owner.Phones != null)
				foreach (GuestPhoneViewModel phone in _owner.Phones)
				{
					if (!string.IsNullOrEmpty(phone.PhoneNumber))
					{
						yield return new PaymentContactInfo(_owner.FullName, PaymentContactType.Phone, phone.PhoneNumber);
					}
				}
		}

		public override bool SupportsServiceItems => true;

		public override ServiceItemAddViewModel BuildServiceItemAddViewModel()
		{
			// Builds night-based stay ranges from the property's current date to thirty days
			// later, using the property's night check-in and check-out times, and wraps each range
			// as a timeline entry.
			var timelineRepresentations = DateRangesHelper.BuildStayDateRanges(
				new DateRange(Context.CurrentProperty.CurrentDate, Context.CurrentProperty.CurrentDate.AddDays(30)),
				StayChargeUnit.Night,
                Context.CurrentProperty.Model.GetCheckinTime(StayChargeUnit.Night),
                Context.CurrentProperty.Model.GetCheckoutTime(StayChargeUnit.Night)).Select(dr => new TimelineRepresentation(new StayDateRange(dr, dr.Type), StayChargeUnit.Night)).ToArray();

			var result = new ServiceItemAddViewModel(Context, new AddServiceRequest(), FolioService, Owner.Model, Context.AvailabilityService, timelineRepresentations);
			// Preselects the first range that is not an early check-in or late check-out; if every
			// range is one, null is passed.
			result.SetSelectedItem(timelineRepresentations.FirstOrDefault(dr => !dr.EarlyInLateOut));
			return result;
		}

		public override AddTransactionDialogViewModel BuildChargeItemDialogModel()
		{
			var retVal = base.BuildChargeItemDialogModel();
			// Takes the automatic discount when the profile is flagged for it, and the manual one
			// otherwise.
			retVal.DataContext.Discount = Dictionaries.Discount.Get(_owner.IsAutomaticDiscount ? _owner.AutomaticDiscountId : _owner.ManualDiscountId);

			return retVal;
		}
	}
}
