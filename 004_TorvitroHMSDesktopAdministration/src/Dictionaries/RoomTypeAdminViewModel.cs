/*
 * Admin editing wrapper for a room type that adds two editable child collections: cyclic cleanings
 * ordered by day number, and links to access areas. Both collections are built lazily from the
 * model's lists and are dropped whenever the model is reloaded, so the next access rebuilds them
 * against the new entity. A RoomTypeCyclicCleaningChanged event refreshes the available cleanings
 * list, which gets one entry per dictionary cleaning type. Saving sends the single model through
 * the administration service.
 */
using System;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Prism.Commands;
using Quirco.SimpleLocalizer;
using ThreadOption = Prism.Events.ThreadOption;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public sealed class RoomTypeAdminViewModel : RoomTypeViewModel
    {
        private NestedObservableCollection<RoomTypeCyclicCleaning, RoomTypeCyclicCleaningViewModel> _cyclingCleanings;
        private ManyToManyNestedCollection<RoomTypeAccessArea, RoomTypeAccessAreaViewModel, AccessAreaViewModel> _accessAreas;
        protected IAdministrationServiceAsync AdministrationService;

        public RoomTypeAdminViewModel(RoomType model, IAdministrationServiceAsync adminService, ViewModelContext context) : base(model, context)
        {
            AdministrationService = adminService;
            UpdateModel(model);
        }

        /// <summary>
        /// SaveRoomTypes receives a one-element array, so FirstOrDefault yields the saved copy of
        /// this room type, or null if the service returns nothing.
        /// </summary>
        protected override Operation<RoomType> GetSaveOperation(NotificationContainer container)
        {
            return new Operation<RoomType>(
                   "Saving".Loc(), new System.Threading.Tasks.Task<RoomType>(
                        // Этот параметр выдает список сохраненных моделей, таким образом получаю только одну
                        () => AdministrationService.SaveRoomTypes(new[] { Model }).FirstOrDefault()), false);
        }
        protected override void OnModelUpdated()
        {
            base.OnModelUpdated();

            // The handler runs on the UI thread, where it updates AvailableCleanings.
            EventAggregator.GetEvent<RoomTypeCyclicCleaningChanged>()
                .Subscribe(CyclingCleaningChanged, ThreadOption.UIThread);

            // Clearing the cache and then reading CyclingCleanings rebuilds the collection from
            // the new model and registers it with the change and error tracker. Access areas are
            // only cleared here and are rebuilt on first access.
            _cyclingCleanings = null;
            ChangesAndErrorsTracker.AddObjects(CyclingCleanings);
            _accessAreas = null;

            PopulateUnplannedCleanings();
        }

        private void CyclingCleaningChanged(RoomTypeCyclicCleaningViewModel obj)
        {
            if (obj.Cleaning != null)
            {
                PopulateUnplannedCleanings();

                // Single needs exactly one entry for this cleaning type, and the preceding
                // PopulateUnplannedCleanings call adds one for each dictionary cleaning type that
                // was missing. That entry is then marked available.
                AvailableCleanings.Single(ac => ac.Cleaning == obj.Cleaning).IsAvailable = true;
            }
        }

        public NestedObservableCollection<RoomTypeCyclicCleaning, RoomTypeCyclicCleaningViewModel> CyclingCleanings
        {
            get
            {
                if (_cyclingCleanings == null)
                {
                    // A missing list on the model is replaced with an empty one, so the wrapper
                    // edits the model's own list.
                    if (Model.CyclicCleanings == null)
                    {
                        Model.CyclicCleanings = new System.Collections.Generic.List<RoomTypeCyclicCleaning>();
                    }

                    _cyclingCleanings = new NestedObservableCollection<RoomTypeCyclicCleaning, RoomTypeCyclicCleaningViewModel>
                        (
                            Model.CyclicCleanings,
                            o => new RoomTypeCyclicCleaningViewModel(o, Dictionaries, EventAggregator),
                            () => new RoomTypeCyclicCleaning()
                        )
                    {
                        CmdAddItem = new DelegateCommand(AddCyclingCleaning),
                        CmdDeleteItem = new DelegateCommand<RoomTypeCyclicCleaningViewModel>(DeleteCyclingCleaning),
                    };

                    // Items are kept ordered by Day; adding and deleting re-sort after changing
                    // days.
                    _cyclingCleanings.Sort(x => x.Day);
                }


                return _cyclingCleanings;
            }
        }

        private void DeleteCyclingCleaning(RoomTypeCyclicCleaningViewModel obj)
        {
            // Days after the removed item shift down by one to close the gap: with days 2, 3, 4
            // and 5, deleting 3 gives 2, 3 and 4.
            foreach (var cc in CyclingCleanings.Where(cc => cc.Day > obj.Day))
                cc.Day--;

            CyclingCleanings.Remove(obj);
            CyclingCleanings.Sort(x => x.Day);
        }
        private void AddCyclingCleaning()
        {
            var lastItem = CyclingCleanings.OrderBy(cc => cc.Day).LastOrDefault();

            var item = CyclingCleanings.AddNewItem();
            if (lastItem != null)
                item.Day = lastItem.Day + 1;
            else item.Day = 2;

            CyclingCleanings.Sort(x => x.Day);
        }

        private void PopulateUnplannedCleanings()
        {
            foreach (var cleaningTypeViewModel in Dictionaries.CleaningType)
            {
                // Each dictionary cleaning type that is not yet listed gets an entry; entries that
                // already exist keep their IsAvailable value.
                var b = AvailableCleanings?.SingleOrDefault(c => c.Cleaning.Equals(cleaningTypeViewModel));
                if (b == null)
                {
                    b = AvailableCleanings.AddNewItem();
                    b.IsAvailable = false;
                    b.Cleaning = cleaningTypeViewModel;

                    // The system dry clean and spring clean types start as available; every other
                    // new entry starts as unavailable.
                    if (b.Cleaning.Code == CleaningType.SysDryClean ||
                        b.Cleaning.Code == CleaningType.SysSpringClean)
                        b.IsAvailable = true;
                }
            }
        }

        [ChildViewModel]
        public ManyToManyNestedCollection<RoomTypeAccessArea, RoomTypeAccessAreaViewModel, AccessAreaViewModel> AccessAreas
        {
            get
            {
                if (_accessAreas == null)
                {
                    if (Model.AccessAreas == null)
                    {
                        Model.AccessAreas = new System.Collections.Generic.List<RoomTypeAccessArea>();
                    }

                    _accessAreas = new ManyToManyNestedCollection<RoomTypeAccessArea, RoomTypeAccessAreaViewModel, AccessAreaViewModel>(
                            Dictionaries.AccessArea.Where(aa => (aa.IsActive && aa.DeletedDate == null) || Model.AccessAreas.Any(ar => ar.AccessAreaId == aa.Id)),
                            a => new RoomTypeAccessAreaViewModel(new RoomTypeAccessArea { RoomType = Model, AccessAreaId = a.Model.Id }, Dictionaries),
                            proxy => proxy.Model.AccessAreaId,
                            Model.AccessAreas,
                            a => new RoomTypeAccessAreaViewModel(a, Dictionaries),
                            () => new RoomTypeAccessArea()
                        );
                }

                return _accessAreas;
            }
        }

        /// <summary>
        /// This constructor also sets the infrastructure service. As in the other constructor, the
        /// services are assigned before UpdateModel loads the model.
        /// </summary>
        public RoomTypeAdminViewModel(RoomType model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService):
            base(model, context)
        {
            WithInfrastructureService(infrastructureService);
            AdministrationService = administrationService;
            UpdateModel(model);
        }

    }
}
