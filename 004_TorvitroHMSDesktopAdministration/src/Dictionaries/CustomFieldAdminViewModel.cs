/*
 * Admin-side view model for a custom field. It saves the field synchronously through the
 * administration service and exposes the field's dictionary values as an editable nested
 * collection of view models. OnModelUpdated makes sure the model has a values list before the base
 * processing runs, which lets the collection be built.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.CustomFields;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class CustomFieldAdminViewModel : CustomFieldViewModel
    {
        protected IAdministrationServiceAsync AdministrationService;

        /// <summary>
        /// Same shape as the currency save: the task is constructed but not started, and yields the
        /// first saved field or null.
        /// </summary>
        protected override Operation<CustomField> GetSaveOperation(NotificationContainer notifications)
        {
            return new Operation<CustomField>(
                "Saving".Loc(),
                new Task<CustomField>(() =>
                    AdministrationService.SaveCustomFields(new[] { Model }).FirstOrDefault()));
        }

        private NestedObservableCollection<CustomDictionaryValue, CustomDictionaryValueViewModel>
            _customValues;

        [ChildViewModel]
        public NestedObservableCollection<CustomDictionaryValue, CustomDictionaryValueViewModel>
            CustomValues
        {
            get
            {
                // Built once, on first read, over the model's own list. The factories wrap
                // existing values and create empty ones for new rows. It stays null while the
                // model has no list.
                if (_customValues == null && Model.CustomValues != null)
                    _customValues =
                        new NestedObservableCollection<CustomDictionaryValue,
                            CustomDictionaryValueViewModel>(Model.CustomValues , (cv) => new CustomDictionaryValueViewModel(cv), () => new CustomDictionaryValue());
                return _customValues;
            }
        }

        protected override void OnModelUpdated()
        {
            // A missing list is replaced with an empty one before the base hook runs, so
            // CustomValues can always be built afterwards.
            if(Model.CustomValues == null)
                Model.CustomValues = new List<CustomDictionaryValue>();

            base.OnModelUpdated();
        }

        public CustomFieldAdminViewModel(
            CustomField model,
            ViewModelContext context,
            IAdministrationServiceAsync administrationService,
            IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            WithInfrastructureService(infrastructureService);

            AdministrationService = administrationService;
            // Called after the services are set, so the model update and its hook run with them in
            // place.
            UpdateModel(model);
        }
    }
}
