/*
 * An editable credit limit item. It gives the folio-wide limit amount and one limit row for each
 * active standard folio pocket. Reading CreditLimits makes sure the entity's PocketLimits has an
 * entry for every active pocket and wraps each one for display. A save sends just this one entity
 * through the administration service.
 */
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;


using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.SimpleLocalizer;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class CreditLimitAdminViewModel : CreditLimitViewModel
    {
        private ObservableCollection<StandardFolioPocketCreditLimitViewModel> _creditLimits;
        protected IAdministrationServiceAsync AdministrationService;

        public ObservableCollection<StandardFolioPocketCreditLimitViewModel> CreditLimits
        {
            get
            {
                // When Model is null, the list is not rebuilt and the last built collection is
                // returned, which may be null.
                if(Model != null)
                {
                    // Every read asks the registry again and builds a new collection of new
                    // wrappers, so items bound to an earlier read are not the same objects.
                    var allOfficialIncome = Dictionaries.StandardFolioPocket.GetAllActive().ToList();
                    var toDisplay = new List<StandardFolioPocketCreditLimitViewModel>(allOfficialIncome.Count);
                    if (Model.PocketLimits == null) Model.PocketLimits = new List<StandardFolioPocketCreditLimit>(allOfficialIncome.Count);
                    foreach (var pocket in allOfficialIncome)
                    {
                        // For example, if pockets 1, 2 and 3 are active and the model holds a
                        // limit only for 2, then limits for 1 and 3 are added to the model and
                        // three rows are shown. Limits for inactive pockets stay in the model but
                        // are not displayed.
                        var limit = Model.PocketLimits.FirstOrDefault(pl => pl.StandardFolioPocketId == pocket.Id);
                        if (limit == null)
                        {
                            limit = new StandardFolioPocketCreditLimit {StandardFolioPocketId = pocket.Id};
                            // This getter changes the entity: the limits it adds become part of
                            // the model that is saved later.
                            Model.PocketLimits.Add(limit);

                        }
                        toDisplay.Add(new StandardFolioPocketCreditLimitViewModel(limit, Context));
                    }

                    _creditLimits = new ObservableCollection<StandardFolioPocketCreditLimitViewModel>(toDisplay);
                }
                return _creditLimits;
            }
        }

        public decimal? FolioCreditLimitAmount
        {
            get { return Model.FolioCreditLimitAmount; }
            set
            {
                // Null counts as a value here, so changing from null to 0 or from 0 to null still
                // raises the notification.
                if (Model.FolioCreditLimitAmount == value) { return; }
                Model.FolioCreditLimitAmount = value;
                OnPropertyChanged("FolioCreditLimitAmount");
            }
        }

        protected override Operation<CreditLimit> GetSaveOperation(NotificationContainer notifications)
        {
            // The Task is created but not started, so nothing runs until the Operation starts it.
            // The save is made inside it with a single-element array, and the result is the first
            // returned limit, or null if the service returns none.
            return new Operation<CreditLimit>(Loc("Saving"),
                new System.Threading.Tasks.Task<CreditLimit>(() => AdministrationService.SaveCreditLimits(new CreditLimit[] { Model }).FirstOrDefault()), false);
        }

        public CreditLimitAdminViewModel(CreditLimit model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            // The services are in place before UpdateModel applies the model again.
            WithInfrastructureService(infrastructureService);
            AdministrationService = administrationService;
            UpdateModel(model);
        }
    }
}
