/*
 * Holds the search filter for invoice blanks: each property reads and writes a field of an
 * InvoiceBlankFilter created empty in the constructor and raises a change notification only when
 * the value differs. Statuses is a collection built on first read whose add and remove callbacks
 * copy entries into the model's status list. ResetFilter puts every criterion back to its default.
 */
using System;
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Invoice;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.AdministrationModule.InvoiceBlanks
{
	public sealed class InvoiceBlankFilterViewModel : ContextAwareViewModel<InvoiceBlankFilter>, ISearchFilterViewModel
	{
		public InvoiceBlankFilterViewModel(ViewModelContext viewModelContext) 
			: base(viewModelContext)
		{
			var filter = new InvoiceBlankFilter();
			UpdateModel(filter);
		}

		public string Query
		{
			get
			{
				return Model.Query;
			}
			set
			{
				if (Model.Query == value)
					return;

				Model.Query = value;
				OnPropertyChanged("Query");
			}
		}

		public InvoiceTypeViewModel InvoiceType
		{
			get
			{
				// Looks up the view model in the invoice type dictionary using the stored id,
				// which may be null.
				return Dictionaries.InvoiceType.Get(Model.InvoiceTypeId);
			}
			set
			{
				// A null value always writes and notifies, so clearing the type is never skipped;
				// a non-null value is written only when its id differs.
				if (value == null || Model.InvoiceTypeId != value.Id)
				{
					Model.InvoiceTypeId = value == null ? null : (long?)value.Model.Id;
					OnPropertyChanged("InvoiceType");
				}
			}
		}

		public long? InvoiceTypeId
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

		public DateTime? ValidTillDate
		{
			get
			{
				return Model.ValidTillDate;
			}
			set
			{
				if (Model.ValidTillDate == value)
					return;

				Model.ValidTillDate = value;
				OnPropertyChanged("ValidTillDate");
			}
		}

		private ObservableCollectionEx<InvoiceBlankStatus> _statuses;

		public ObservableCollectionEx<InvoiceBlankStatus> Statuses
		{
			get
			{
				if (_statuses == null)
				{
					// The model list must exist before the add and remove callbacks below touch
					// it.
					if (Model.Statuses == null)
						Model.Statuses = new List<InvoiceBlankStatus>();

					_statuses = new ObservableCollectionEx<InvoiceBlankStatus>(StatusAddAction, StatusRemoveAction);
					_statuses.FinishInitialization();
				}

				return _statuses;
			}
		}

		private void StatusRemoveAction(InvoiceBlankStatus obj)
		{
			if (Model.Statuses.Contains(obj))
				Model.Statuses.Remove(obj);
		}

		private void StatusAddAction(InvoiceBlankStatus obj)
		{
			// The Contains check keeps the model list free of duplicates when the same status is
			// added twice.
			if (!Model.Statuses.Contains(obj))
				Model.Statuses.Add(obj);
		}

		public void ResetFilter()
		{
			this.Query = null;
			// The reset date is the property's current date, not null.
			this.ValidTillDate = Context.CurrentProperty.CurrentDate;
			this.InvoiceType = null;
			// Going through Statuses creates the collection first if it was never read.
			this.Statuses.RemoveAll();
		}
	}
}
