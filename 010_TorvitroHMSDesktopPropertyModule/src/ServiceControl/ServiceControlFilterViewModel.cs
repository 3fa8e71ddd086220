/*
 * Holds the filter criteria for service-item release facts, with each criterion a notifying
 * property that reads and writes straight through to the wrapped ServiceItemReleaseFactFilter
 * model. The constructor seeds the target date from the current property's date and subscribes to
 * CurrentPropertyChanged, so the date follows property switches. ResetFilter rebinds the property
 * id and clears the text and selection criteria.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.ServiceItems;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.PropertyModule.ServiceControl
{
	public sealed class ServiceControlFilterViewModel : ContextAwareViewModel<ServiceItemReleaseFactFilter>, ISearchFilterViewModel
	{

		public ServiceControlFilterViewModel(ViewModelContext context) : base(context)
		{
			UpdateModel(new ServiceItemReleaseFactFilter
			{
				TargetDate = context.CurrentProperty.CurrentDate,
			});

			this.Context.EventAggregator.GetEvent<CurrentPropertyChanged>().Subscribe(OnCurrentPropertyChanged);
		}

		private void OnCurrentPropertyChanged(long obj)
		{
			TargetDate = Context.CurrentProperty.CurrentDate;
		}

	    public void ResetFilter()
	    {
	        // The property id is written to the model directly, so no change notification is
	        // raised for it, and TargetDate keeps its value.
	        this.Model.PropertyId = Context.CurrentProperty.Id; 
            this.Query = null;
            this.ServiceItemId = null;
            this.PointOfSaleId = null;
            // Raises one more notification under the method's own name after the property
            // notifications above.
            OnPropertyChanged(nameof(this.ResetFilter));
	    }

	    private List<ServiceItemViewModel> _serviceItems;
		public List<ServiceItemViewModel> ServiceItems
		{
			get 
			{
				// Built once on first read and cached, so items added to the dictionary later do
				// not appear here; only items with at least one point of sale are kept.
				return _serviceItems ?? (_serviceItems = 
					Dictionaries.ServiceItem.Where(si => si.Model?.PointOfSales != null && si.Model.PointOfSales.Any()).ToList()); 
			}
		}

		public long? PointOfSaleId
		{
			get { return Model.PointOfSaleId; }
			set
			{
				// Each setter returns early on an equal value, so assigning the same id raises no
				// notification.
				if (Model.PointOfSaleId == value)
					return;

				Model.PointOfSaleId = value;
				OnPropertyChanged(nameof(this.PointOfSaleId));
			}
		}

		public long? ServiceItemId
		{
			get { return Model.ServiceItemId; }
			set 
			{
				if (Model.ServiceItemId == value)
					return;

				Model.ServiceItemId = value; 
				OnPropertyChanged(nameof(this.ServiceItemId));
			}
		}

		public DateTime? TargetDate
		{
			get { return Model.TargetDate; }
			set
			{
				if (Model.TargetDate == value)
					return;

				Model.TargetDate = value;
				OnPropertyChanged(nameof(this.TargetDate));
			}
		}

		public string Query
		{
			get { return Model.Query; }
			set 
			{
				if (Model.Query == value)
					return;
				
				Model.Query = value; 
				OnPropertyChanged(nameof(this.Query));
			}
		}
	}
}
