/*
 * Holds part of a registry of lookup dictionaries, each kept as a lazily created
 * DictionaryViewModel that pairs an entity type with its view model type. Each getter builds its
 * dictionary on first read, stores it in a backing field and returns that same instance
 * afterwards. It hands the dictionary a factory lambda that wraps an entity in its view model and
 * shares the registry's _context. Each matching Update method casts a loosely typed batch of
 * IEntity<long> values to the concrete entity type, copies it into a list and passes it to that
 * dictionary's SetItems with false as the second argument.
 */
namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries
{
    using System.Linq;
    using BL.Contracts;
    using ViewModels;
    using Entities.Dictionaries;
    using Entities.Store;
    using Entities.Tasks;
    using Quirco.Common.Mvvm.ViewModels;

    using Quirco.Common.Entities.Security;

    public partial class DictionaryRegistry : ViewModel, IDictionaryRegistry
    {
        /// <summary>
        /// Reloads the TaxDefinition dictionary from a batch whose elements must all be
        /// TaxDefinition instances.
        /// </summary>
        protected void UpdateTaxDefinitionDictionary(System.Collections.Generic.IEnumerable<Quirco.Common.EF.IEntity<long>> values)
        {
            // Cast is lazy, so a wrong element only surfaces when ToList enumerates it. For
            // example, with three values where the second is another entity type, ToList throws
            // InvalidCastException at the second element, SetItems is never reached and the
            // dictionary keeps its earlier items.
            TaxDefinition.SetItems(values.Cast<TaxDefinition>().ToList(), false);
        }
        /// <summary>
        /// Null-coalescing assignment makes the first read create the dictionary and every later
        /// read return the stored one; the other properties follow the same pattern.
        /// </summary>
        public DictionaryViewModel<TaxSchemaViewModel, TaxSchema> TaxSchema
        {
            get
            {
                // The lambda is the dictionary's way to turn a TaxSchema entity into a
                // TaxSchemaViewModel; it captures this registry, so every view model it builds
                // uses the registry's current _context.
                return _pTaxSchema ?? (_pTaxSchema = new DictionaryViewModel<TaxSchemaViewModel, TaxSchema>(model =>
                       {
                           return new TaxSchemaViewModel(model, _context);
                       }));
            }
        }

        /// <summary>
        /// Reading TaxSchema here creates the dictionary if nothing has read it yet, so the update
        /// can run before any consumer touches the property.
        /// </summary>
        protected void UpdateTaxSchemaDictionary(System.Collections.Generic.IEnumerable<Quirco.Common.EF.IEntity<long>> values)
        {
            // An empty batch yields an empty list, which is still passed to SetItems.
            TaxSchema.SetItems(values.Cast<TaxSchema>().ToList(), false);
        }
        /// <summary>
        /// The dictionary of TrackCode entities, each wrapped in a TrackCodeViewModel built with
        /// the shared _context.
        /// </summary>
        public DictionaryViewModel<TrackCodeViewModel, TrackCode> TrackCode
        {
            get
            {
                return _pTrackCode ?? (_pTrackCode = new DictionaryViewModel<TrackCodeViewModel, TrackCode>(model =>
                       {
                           return new TrackCodeViewModel(model, _context);
                       }));
            }
        }

        /// <summary>
        /// Expects only TrackCode entities; any other element makes ToList throw before SetItems
        /// runs.
        /// </summary>
        protected void UpdateTrackCodeDictionary(System.Collections.Generic.IEnumerable<Quirco.Common.EF.IEntity<long>> values)
        {
            TrackCode.SetItems(values.Cast<TrackCode>().ToList(), false);
        }
        /// <summary>
        /// The dictionary of TransactionCode entities, created on first read.
        /// </summary>
        public DictionaryViewModel<TransactionCodeViewModel, TransactionCode> TransactionCode
        {
            get
            {
                return _pTransactionCode ?? (_pTransactionCode = new DictionaryViewModel<TransactionCodeViewModel, TransactionCode>(model =>
                       {
                           return new TransactionCodeViewModel(model, _context);
                       }));
            }
        }

        /// <summary>
        /// Replaces the TransactionCode items with the cast list; the argument false is passed
        /// unchanged to SetItems.
        /// </summary>
        protected void UpdateTransactionCodeDictionary(System.Collections.Generic.IEnumerable<Quirco.Common.EF.IEntity<long>> values)
        {
            TransactionCode.SetItems(values.Cast<TransactionCode>().ToList(), false);
        }
        /// <summary>
        /// The dictionary of TransactionType entities, wrapped in TransactionTypeViewModel.
        /// </summary>
        public DictionaryViewModel<TransactionTypeViewModel, TransactionType> TransactionType
        {
            get
            {
                return _pTransactionType ?? (_pTransactionType = new DictionaryViewModel<TransactionTypeViewModel, TransactionType>(model =>
                       {
                           return new TransactionTypeViewModel(model, _context);
                       }));
            }
        }

        protected void UpdateTransactionTypeDictionary(System.Collections.Generic.IEnumerable<Quirco.Common.EF.IEntity<long>> values)
        {
            TransactionType.SetItems(values.Cast<TransactionType>().ToList(), false);
        }
        /// <summary>
        /// The dictionary of TransactionTypeGroup entities.
        /// </summary>
        public DictionaryViewModel<TransactionTypeGroupViewModel, TransactionTypeGroup> TransactionTypeGroup
        {
            get
            {
                return _pTransactionTypeGroup ?? (_pTransactionTypeGroup = new DictionaryViewModel<TransactionTypeGroupViewModel, TransactionTypeGroup>(model =>
                       {
                           return new TransactionTypeGroupViewModel(model, _context);
                       }));
            }
        }

        protected void UpdateTransactionTypeGroupDictionary(System.Collections.Generic.IEnumerable<Quirco.Common.EF.IEntity<long>> values)
        {
            TransactionTypeGroup.SetItems(values.Cast<TransactionTypeGroup>().ToList(), false);
        }
        /// <summary>
        /// The dictionary of VisaType entities.
        /// </summary>
        public DictionaryViewModel<VisaTypeViewModel, VisaType> VisaType
        {
            get
            {
                return _pVisaType ?? (_pVisaType = new DictionaryViewModel<VisaTypeViewModel, VisaType>(model =>
                       {
                           return new VisaTypeViewModel(model, _context);
                       }));
            }
        }

        protected void UpdateVisaTypeDictionary(System.Collections.Generic.IEnumerable<Quirco.Common.EF.IEntity<long>> values)
        {
            VisaType.SetItems(values.Cast<VisaType>().ToList(), false);
        }
        /// <summary>
        /// The dictionary of VisitPurpose entities.
        /// </summary>
        public DictionaryViewModel<VisitPurposeViewModel, VisitPurpose> VisitPurpose
        {
            get
            {
                return _pVisitPurpose ?? (_pVisitPurpose = new DictionaryViewModel<VisitPurposeViewModel, VisitPurpose>(model =>
                       {
                           return new VisitPurposeViewModel(model, _context);
                       }));
            }
        }

        protected void UpdateVisitPurposeDictionary(System.Collections.Generic.IEnumerable<Quirco.Common.EF.IEntity<long>> values)
        {
            VisitPurpose.SetItems(values.Cast<VisitPurpose>().ToList(), false);
        }
        /// <summary>
        /// The dictionary of WaitList entities.
        /// </summary>
        public DictionaryViewModel<WaitListViewModel, WaitList> WaitList
        {
            get
            {
                return _pWaitList ?? (_pWaitList = new DictionaryViewModel<WaitListViewModel, WaitList>(model =>
                       {
                           return new WaitListViewModel(model, _context);
                       }));
            }
        }

        protected void UpdateWaitListDictionary(System.Collections.Generic.IEnumerable<Quirco.Common.EF.IEntity<long>> values)
        {
            WaitList.SetItems(values.Cast<WaitList>().ToList(), false);
        }
        /// <summary>
        /// The dictionary of Workstation entities.
        /// </summary>
        public DictionaryViewModel<WorkstationViewModel, Workstation> Workstation
        {
            get
            {
                return _pWorkstation ?? (_pWorkstation = new DictionaryViewModel<WorkstationViewModel, Workstation>(model =>
                       {
                           return new WorkstationViewModel(model, _context);
                       }));
            }
        }

        protected void UpdateWorkstationDictionary(System.Collections.Generic.IEnumerable<Quirco.Common.EF.IEntity<long>> values)
        {
            Workstation.SetItems(values.Cast<Workstation>().ToList(), false);
        }
        /// <summary>
        /// The dictionary of ConsumableMaterial entities, whose type comes from the Store entities
        /// namespace.
        /// </summary>
        public DictionaryViewModel<ConsumableMaterialViewModel, ConsumableMaterial> ConsumableMaterial
        {
            get
            {
                return _pConsumableMaterial ?? (_pConsumableMaterial = new DictionaryViewModel<ConsumableMaterialViewModel, ConsumableMaterial>(model =>
                       {
                           return new ConsumableMaterialViewModel(model, _context);
                       }));
            }
        }

        protected void UpdateConsumableMaterialDictionary(System.Collections.Generic.IEnumerable<Quirco.Common.EF.IEntity<long>> values)
        {
            ConsumableMaterial.SetItems(values.Cast<ConsumableMaterial>().ToList(), false);
        }
        /// <summary>
        /// The entity type is written with its namespace path, unlike the other entries, so the
        /// simple name Store is never used for the type inside this class, where it also names this
        /// property.
        /// </summary>
        public DictionaryViewModel<StoreViewModel, Entities.Store.Store> Store
        {
            get
            {
                return _pStore ?? (_pStore = new DictionaryViewModel<StoreViewModel, Entities.Store.Store>(model =>
                       {
                           return new StoreViewModel(model, _context);
                       }));
            }
        }

        protected void UpdateStoreDictionary(System.Collections.Generic.IEnumerable<Quirco.Common.EF.IEntity<long>> values)
        {
            // The cast uses the same qualified type as the property, so the elements must be
            // Entities.Store.Store instances.
            Store.SetItems(values.Cast<Entities.Store.Store>().ToList(), false);
        }
        /// <summary>
        /// The dictionary of TaskType entities, whose type comes from the Tasks entities namespace.
        /// </summary>
        public DictionaryViewModel<TaskTypeViewModel, TaskType> TaskType
        {
            get
            {
                return _pTaskType ?? (_pTaskType = new DictionaryViewModel<TaskTypeViewModel, TaskType>(model =>
                       {
                           return new TaskTypeViewModel(model, _context);
                       }));
            }
        }

        protected void UpdateTaskTypeDictionary(System.Collections.Generic.IEnumerable<Quirco.Common.EF.IEntity<long>> values)
        {
            TaskType.SetItems(values.Cast<TaskType>().ToList(), false);
        }
        /// <summary>
        /// The dictionary of Role entities, whose type comes from the security entities namespace.
        /// </summary>
        public DictionaryViewModel<RoleViewModel, Role> Role
        {
            get
            {
                return _pRole ?? (_pRole = new DictionaryViewModel<RoleViewModel, Role>(model =>
                       {
                           return new RoleViewModel(model, _context);
                       }));
            }
        }

        protected void UpdateRoleDictionary(System.Collections.Generic.IEnumerable<Quirco.Common.EF.IEntity<long>> values)
        {
            Role.SetItems(values.Cast<Role>().ToList(), false);
        }
        /// <summary>
        /// The dictionary of User entities, each wrapped in a UserViewModel.
        /// </summary>
        public DictionaryViewModel<UserViewModel, User> User
        {
            get
            {
                return _pUser ?? (_pUser = new DictionaryViewModel<UserViewModel, User>(model =>
                       {
                           return new UserViewModel(model, _context);
                       }));
            }
        }

        /// <summary>
        /// Same pattern as the other updates: reading User creates the dictionary if needed, and a
        /// non-User element makes ToList throw before SetItems runs.
        /// </summary>
        protected void UpdateUserDictionary(System.Collections.Generic.IEnumerable<Quirco.Common.EF.IEntity<long>> values)
        {
            User.SetItems(values.Cast<User>().ToList(), false);
        }
    }
}
