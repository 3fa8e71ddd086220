/*
 * Shows a fiscal receipt request for confirmation before it goes to the workstation's fiscal
 * printer. Nearly every property reads or writes straight through to the request's Check, so edits
 * made in the dialog change the request object the caller passed in. The user may enter one
 * customer contact, stored as either an email or a phone number, and entering it also decides
 * whether the receipt is printed.
 */
namespace Torvitro.HMS.Desktop.Common.Accounting.Dialogs
{
	using System.Collections.Generic;

	using Torvitro.HMS.Desktop.Infrastructure.ExternalDevices;

	using Quirco.Common.DeviceIntergration;
	using Quirco.Common.DeviceIntergration.Fiscals;
	using Quirco.Common.Mvvm.Commands;
	using Quirco.Common.Mvvm.Dialogs;
	using Quirco.SimpleLocalizer;

	public class FiscalizeConfirmDialogViewModel : BaseModalDialogViewModel<bool?>
	{
		private readonly IFiscalPrinterRequest _request;

		public WorkstationFiscalPrinter Printer { get; }

		public IEnumerable<PaymentContactInfo> ContactInfos { get; }

		public FiscalizeConfirmDialogViewModel(WorkstationFiscalPrinter printer, IFiscalPrinterRequest request, IEnumerable<PaymentContactInfo> contactInfos)
			: base(SimpleLocalizerMixin.Loc("Confirm fiscalization"))
		{
			this.Printer = printer;
			this.ContactInfos = contactInfos;

			this.WithButton(SimpleLocalizerMixin.Loc("Save and fiscalize"), true, CommandKind.ConfirmCompact, false, true);
			this.WithButton(SimpleLocalizerMixin.Loc("Cancel"), false, CommandKind.CancelCompact, true, false);

			this._request = request;
		}

		public string EmailOrPhone
		{
			get
			{
				return this._request.Check.CustomerEmail ?? this._request.Check.CustomerPhone;
			}

			set
			{
				// Any value containing "@" is stored as an email and clears the phone. Anything
				// else, an empty string included, is stored as the phone and clears the email.
				if (value.Contains("@"))
				{
					this._request.Check.CustomerEmail = value;
					this._request.Check.CustomerPhone = null;
				}
				else
				{
					this._request.Check.CustomerEmail = null;
					this._request.Check.CustomerPhone = value;
				}

				// With a contact entered, DontPrint becomes true exactly when the printer does not
				// print by default; clearing the contact switches printing back on.
				if (string.IsNullOrEmpty(value))
				{
					this.DontPrint = false;
				}
				else
				{
					this.DontPrint = !this.Printer.DeviceDescription.PrintByDefault;
				}

				this.OnPropertyChanged("EmailOrPhone");
			}
		}

		public bool DontPrint
		{
			get
			{
				return this._request.Check.DontPrint;
			}

			set
			{
				this._request.Check.DontPrint = value;
				this.OnPropertyChanged("DontPrint");
			}
		}

		/// <summary>
		/// Any operation type other than Payment is shown as a refund.
		/// </summary>
		public string OperationType => this._request.OperationType == FiscalDeviceOperationType.Payment ? SimpleLocalizerMixin.Loc("Sale") : SimpleLocalizerMixin.Loc("Refund");

		public string CheckNum => SimpleLocalizerMixin.LocFormat("Receipt #{0}", this._request.Check.CheckId);

		public string Header => this._request.HeaderText;

		public string Clerk => this._request.ClerkName;

		public List<FiscalCheckItem> CheckItems => this._request.Check.CheckItems;

		public List<FiscalCheckPayment> CheckPayments => this._request.Check.Payments;

		public string ContragentName => this._request.Check.Contragent.Name;

		public string ContragentInn => this._request.Check.Contragent.Inn;
	}
}
