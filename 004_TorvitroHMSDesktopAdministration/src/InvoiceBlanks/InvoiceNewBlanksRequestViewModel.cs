/*
 * Wraps an InvoiceNewBlanksRequest for editing in the add-blanks dialog. Each property passes
 * straight through to its model field and raises a change notification under its own name only
 * when the new value differs.
 */
using System;
using Torvitro.HMS.BL.Contracts.Invoice;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;

namespace Torvitro.HMS.Desktop.AdministrationModule.InvoiceBlanks
{
	public sealed class InvoiceNewBlanksRequestViewModel : ContextAwareViewModel<InvoiceNewBlanksRequest>
	{
		public InvoiceNewBlanksRequestViewModel(ViewModelContext context, InvoiceNewBlanksRequest model)
			: base(context)
		{
			UpdateModel(model);
		}

		public long InvoiceTypeId
		{
			get
			{
				return Model.InvoiceTypeId;
			}
			set
			{
				if (Model.InvoiceTypeId == value)
					return;

				Model.InvoiceTypeId = value;
				OnPropertyChanged("InvoiceTypeId");
			}
		}

		public InvoiceTypeViewModel InvoiceType
		{
			get
			{
				// Looks up the invoice type in the dictionary by the stored id.
				return Dictionaries.InvoiceType.Get(Model.InvoiceTypeId);
			}
			set
			{
				// Null is ignored, so once a type is set it cannot be cleared here; the stored id
				// is a non-nullable long.
				if (value == null || Model.InvoiceTypeId == value.Id)
					return;

				Model.InvoiceTypeId = value.Model.Id;
				OnPropertyChanged("InvoiceType");
			}
		}

		public string Name
		{
			get
			{
				return Model.Name;
			}
			set
			{
				if (Model.Name == value)
					return;

				Model.Name = value;
				OnPropertyChanged("Name");
			}
		}

		public string NumberTemplate
		{
			get
			{
				return Model.NumberTemplate;
			}
			set
			{
				if (Model.NumberTemplate == value)
					return;

				Model.NumberTemplate = value;
				OnPropertyChanged("NumberTemplate");
			}
		}

		public int StartIndex
		{
			get
			{
				return Model.StartIndex;
			}
			set
			{
				// No check here relates StartIndex to EndIndex; both are stored exactly as
				// entered.
				if (Model.StartIndex == value)
					return;

				Model.StartIndex = value;
				OnPropertyChanged("StartIndex");
			}
		}

		public int EndIndex
		{
			get
			{
				return Model.EndIndex;
			}
			set
			{
				if (Model.EndIndex == value)
					return;

				Model.EndIndex = value;
				OnPropertyChanged("EndIndex");
			}
		}

		public DateTime? ValidUntil
		{
			get
			{
				return Model.ValidUntil;
			}
			set
			{
				if (Model.ValidUntil == value)
					return;

				Model.ValidUntil = value;
				OnPropertyChanged("ValidUntil");
			}
		}
	}
}
