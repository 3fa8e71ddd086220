/*
 * Wraps an InvoiceBlank model for data binding. Each setter writes to the model only when the
 * value differs and then raises PropertyChanged with the property's name. Status is written
 * through Model.SetStatus after parsing the string, rather than by direct assignment. InvoiceType
 * is resolved from the dictionaries by id, and Hyperlink lazily builds a link to the folio that
 * owns the blank.
 */
namespace Torvitro.HMS.Desktop.AdministrationModule.InvoiceBlanks
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Torvitro.HMS.BL.Contracts.Booking;
	using Torvitro.HMS.BL.Contracts.Booking.Groups;
	using Torvitro.HMS.BL.Contracts.Clients;
	using Torvitro.HMS.Desktop.Infrastructure;
	using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
	using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
	using Torvitro.HMS.Entities;
	using Torvitro.HMS.Entities.Dictionaries;
	using Torvitro.HMS.Shared;
	using Quirco.Common.Entities;
	using Quirco.Common.Prism.Navigation;

	public sealed class InvoiceBlankViewModel : ContextAwareViewModel<InvoiceBlank>
	{
		public InvoiceBlankViewModel(ViewModelContext context, InvoiceBlank invoiceBlank):base(context)
		{
			UpdateModel(invoiceBlank);
		}

		public string GenericNo
		{
			get { return Model.GenericNo; }
			set
			{
				if (Model.GenericNo != value)
				{
					Model.GenericNo = value;
					OnPropertyChanged("GenericNo");
				}
			}
		}

		public string Name
		{
			get { return Model.Name; }
			set
			{
				if (Model.Name != value)
				{
					Model.Name = value;
					OnPropertyChanged("Name");
				}
			}
		}

		public DateTime? ValidUntil
		{
			get { return Model.ValidUntil; }
			set
			{
				if (Model.ValidUntil != value)
				{
					Model.ValidUntil = value;
					OnPropertyChanged("ValidUntil");
				}
			}
		}

		public DateTime? DateUsed
		{
			get { return Model.DateUsed; }
			set
			{
				if (Model.DateUsed != value)
				{
					Model.DateUsed = value;
					OnPropertyChanged("DateUsed");
				}
			}
		}

		public long InvoiceTypeId
		{
			get { return Model.InvoiceTypeId; }
			set
			{
				if (Model.InvoiceTypeId != value)
				{
					Model.InvoiceTypeId = value;
					OnPropertyChanged("InvoiceTypeId");
				}
			}
		}

		public string Status
		{
			get { return Model.Status; }
			set
			{
				if (Model.Status != value)
				{
					// The string is parsed into an InvoiceBlankStatus and passed to SetStatus with
					// a null second argument and the current local time. The getter then returns
					// whatever SetStatus stored.
					Model.SetStatus(EntityEnum<InvoiceBlankStatus>.Parse(value), null, DateTime.Now);
					OnPropertyChanged("Status");
				}
			}
		}

		public InvoiceTypeViewModel InvoiceType
		{
			get
			{
				// The dictionary lookup runs on every read; the result is not cached in this
				// class.
				return Dictionaries.InvoiceType.Get(Model.InvoiceTypeId);
			}
			set
			{
				// A null value is ignored, so the binding cannot clear the type. Only the
				// InvoiceType change notification is raised, not InvoiceTypeId.
				if (value != null && Model.InvoiceTypeId != value.Id)
				{
					Model.InvoiceTypeId = value.Model.Id;
					OnPropertyChanged("InvoiceType");
				}
			}
		}

		/// <summary>
		/// Holds the link once it has been built. After that, later reads return this instance even
		/// if Model.Folio changes.
		/// </summary>
		private HyperlinkElement _hyperlink;
		[SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
		public HyperlinkElement Hyperlink
		{
			get
			{
				if (Model.Folio == null)
					return null;
				if (_hyperlink != null)
					return _hyperlink;
				// Each folio type uses its own generator method with that type's folio anchor, the
				// folio's GenericNo, and FolioFullName as the display text. Any other type returns
				// null without caching, so the switch is evaluated again on the next read.
				switch (Model.Folio.Type)
				{
					case FolioType.Booking:
						_hyperlink = new HyperlinkElement(new HyperlinkUri(HyperlinkGenerator.OpenBooking(Model.Folio.GenericNo, BookingLink.AnchorFolio)), Model.Folio.FolioFullName);
						break;
					case FolioType.GroupBooking:
						_hyperlink = new HyperlinkElement(new HyperlinkUri(HyperlinkGenerator.OpenGroupBooking(Model.Folio.GenericNo, GroupBookingLink.AnchorFolio)), Model.Folio.FolioFullName);
						break;
					case FolioType.Company:
						_hyperlink = new HyperlinkElement(new HyperlinkUri(HyperlinkGenerator.OpenCompanyProfile(Model.Folio.GenericNo, CompanyProfileLink.AnchorFolio)), Model.Folio.FolioFullName);
						break;
					case FolioType.Guest:
						_hyperlink = new HyperlinkElement(new HyperlinkUri(HyperlinkGenerator.OpenGuestProfile(Model.Folio.GenericNo, GuestProfileLink.AnchorFolio)), Model.Folio.FolioFullName);
						break;
					default:
						return null;
				}
				return _hyperlink;
			}
		}
	}
}
