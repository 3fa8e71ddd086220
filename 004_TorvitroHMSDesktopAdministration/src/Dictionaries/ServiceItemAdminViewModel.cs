/*
 * Edits one service item for administration, adding a save path and an editable set of
 * point-of-sale links to ServiceItemViewModel. GetSaveOperation saves Model on its own through the
 * administration service that the constructor keeps. PointOfSales is built on first read from
 * every active point of sale together with the links already in Model.PointOfSales.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.WPF;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
	public class ServiceItemAdminViewModel :
		ServiceItemViewModel
	{
        /// <summary>
        /// Null until PointOfSales is first read.
        /// </summary>
        private ManyToManyNestedCollection<
            ServiceItemPointOfSale,
            ServiceItemPointOfSaleViewModel,
            PointOfSaleViewModel> _pointOfSales;
        protected IAdministrationServiceAsync AdministrationService;

		/// <summary>
		/// Wraps a save of this one item in an Operation captioned "Saving". The Task is created
		/// unstarted, and its result is the first item the service returns, or null if it returns
		/// none.
		/// </summary>
		protected override Operation<ServiceItem>
            GetSaveOperation(NotificationContainer container)
		{
            return new Operation<ServiceItem>(
                SimpleLocalizerMixin.Loc("Saving"),
                new Task<ServiceItem>(
                                    () =>
                                    AdministrationService.SaveServiceItems(
                                            new[] { Model }).FirstOrDefault()));
		}

        [ChildViewModel]
        public ManyToManyNestedCollection<
            ServiceItemPointOfSale,
            ServiceItemPointOfSaleViewModel,
            PointOfSaleViewModel> PointOfSales
        {
            get
            {
                // Built only once, so later reads return the same collection.
                if (_pointOfSales == null)
                {
                    // The model's own list is handed to the collection, so a null list is first
                    // replaced by an empty one stored on Model.
                    if (Model.PointOfSales == null)
                    {
                        Model.PointOfSales =
                            new List<ServiceItemPointOfSale>();
                    }

                    // Arguments in order: all active points of sale; a factory that makes a new
                    // link tied to Model and to that point's Id; the link key, PointOfSaleId; the
                    // existing links; a wrapper for each existing link; and a factory for a blank
                    // link.
                    _pointOfSales =
                        new ManyToManyNestedCollection
                            <ServiceItemPointOfSale,
                            ServiceItemPointOfSaleViewModel,
                            PointOfSaleViewModel>(
                                                 Dictionaries.PointOfSale.
                                                              GetAllActive(),
                                                 a =>
                                                 new ServiceItemPointOfSaleViewModel(
                                                     new ServiceItemPointOfSale
                                                         {
                                                             ServiceItem = Model,
                                                             PointOfSaleId = a.Model.Id,
                                                         },
                                                     Dictionaries),
                                                 proxy => proxy.Model.PointOfSaleId,
                                                 Model.PointOfSales,
                                                 a =>
                                                 new ServiceItemPointOfSaleViewModel(
                                                     a,
                                                     Dictionaries),
                                                 () => new ServiceItemPointOfSale());
                }

                return _pointOfSales;
            }
        }

        public ServiceItemAdminViewModel(
			ServiceItem model,
			ViewModelContext context,
			IAdministrationServiceAsync administrationService,
			IInfrastructureServiceAsync infrastructureService)
			: base(model, context)
		{
			WithInfrastructureService(infrastructureService);
			AdministrationService = administrationService;

			// Runs last, after both services are assigned.
			UpdateModel(model);
		}
	}
}
