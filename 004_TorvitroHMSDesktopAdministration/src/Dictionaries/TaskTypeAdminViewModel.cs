/*
 * Admin-side task type view model that adds saving through the administration service and an
 * editable list of consumable materials. ConsumableMaterials lazily wraps the model's own material
 * list in a nested observable collection of row view models, which resolve materials through the
 * dictionary registry. New rows are seeded from the last existing row.
 */
using System.Linq;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Store;
using Torvitro.HMS.Entities.Tasks;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class TaskTypeAdminViewModel : TaskTypeViewModel
    {
        protected IAdministrationServiceAsync AdministrationService;

        /// <summary>
        /// The task type is sent as a one-element array to the synchronous SaveTaskTypes, and the
        /// first result, or null, becomes the operation's value. The Task is constructed unstarted.
        /// </summary>
        protected override Operation<TaskType> GetSaveOperation(NotificationContainer notifications)
        {
            return new Operation<TaskType>("Task type saving".Loc(), new System.Threading.Tasks.Task<TaskType>(() => AdministrationService.SaveTaskTypes(new[] { Model }).FirstOrDefault()));
        }

        /// <summary>
        /// Row view model for one material line. It edits the material id and amount on the
        /// underlying model and raises change notifications.
        /// </summary>
        public sealed class TaskTypeConsumableMaterialViewModel
            : DictionariesAwareViewModel<TaskTypeConsumableMaterial>
        {
            public ConsumableMaterialViewModel ConsumableMaterial
            {
                get { return Dictionaries.ConsumableMaterial.Get(Model.ConsumableMaterialId); }

                // A null value clears the id to 0 and always notifies, even when the id is already
                // 0. A non-null value is written only when its Id differs from the current one.
                set
                {
                    if (value == null || Model.ConsumableMaterialId != value.Id)
                    {
                        Model.ConsumableMaterialId = value?.Model.Id ?? 0;
                        OnPropertyChanged();
                    }
                }
            }

            public decimal SpendingAmount
            {
                get { return Model.SpendingAmount; }

                // Equal values return early, so no change notification fires.
                set
                {
                    if (Model.SpendingAmount == value)
                    {
                        return;
                    }

                    Model.SpendingAmount = value;

                    OnPropertyChanged();
                }
            }

            public TaskTypeConsumableMaterialViewModel(DictionaryRegistry dictionaries, TaskTypeConsumableMaterial model)
                : base(dictionaries)
            {
                UpdateModel(model);
            }
        }

        private NestedObservableCollection<TaskTypeConsumableMaterial, TaskTypeConsumableMaterialViewModel> _consumableMaterials;
        [ChildViewModel]
        public NestedObservableCollection<TaskTypeConsumableMaterial, TaskTypeConsumableMaterialViewModel> ConsumableMaterials
        {
            get
            {
                // The collection is built once and cached. A null model list is first replaced by
                // an empty one, so the collection always wraps a list stored on the model.
                if (_consumableMaterials == null)
                {
                    if (Model.ConsumableMaterials == null)
                    {
                        Model.ConsumableMaterials = new System.Collections.Generic.List<TaskTypeConsumableMaterial>();
                    }
                    this._consumableMaterials = new NestedObservableCollection<TaskTypeConsumableMaterial, TaskTypeConsumableMaterialViewModel>(Model.ConsumableMaterials,
                        cm => new TaskTypeConsumableMaterialViewModel(this.Dictionaries, cm),
                        () =>
                        {
                            // A new row copies its material and amount from the current last row.
                            // For example, if the last row is material 5 with amount 2.5, the new
                            // row gets 5 and 2.5 plus this task type's Id. With no rows, both
                            // values default to 0.
                            var cm = _consumableMaterials.LastOrDefault()?.Model;
                            return new TaskTypeConsumableMaterial
                            {
                                TaskTypeId = Id,
                                ConsumableMaterialId = cm?.ConsumableMaterialId ?? 0,
                                SpendingAmount = cm?.SpendingAmount ?? 0,
                            };
                        });
                }
                return _consumableMaterials;
            }

            // Assigning replaces the cached collection, and assigning null makes the next get
            // rebuild it from Model.ConsumableMaterials.
            set
            {
                _consumableMaterials = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// UpdateModel runs last, after both services are in place.
        /// </summary>
        public TaskTypeAdminViewModel(
            TaskType model,
            ViewModelContext context,
            IAdministrationServiceAsync administrationService,
            IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            WithInfrastructureService(infrastructureService);
            AdministrationService = administrationService;
            UpdateModel(model);
        }
    }
}
