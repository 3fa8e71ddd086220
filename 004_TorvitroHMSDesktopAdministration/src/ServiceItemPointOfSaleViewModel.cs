/*
 * Wraps a service item's point-of-sale link as a view model, whose display name is looked up in
 * the point-of-sale dictionary by the linked id on every read rather than stored.
 */
using System.ComponentModel;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Desktop.AdministrationModule
{
	public class ServiceItemPointOfSaleViewModel : DictionariesAwareViewModel<ServiceItemPointOfSale>, IHasDisplayName
	{
		public ServiceItemPointOfSaleViewModel(ServiceItemPointOfSale model, DictionaryRegistry dictionaryRegistry) : base(dictionaryRegistry)
		{
			// The model must be set here, because DisplayName reads Model.
			UpdateModel(model);
		}

		public string DisplayName
		{
			get { return Dictionaries.PointOfSale.Get(Model.PointOfSaleId).DisplayName; }
		}
	}
}
