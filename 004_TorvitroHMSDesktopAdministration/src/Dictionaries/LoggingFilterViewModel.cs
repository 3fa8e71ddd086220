/*
 * Holds the criteria for searching log entries as a bindable view model over a LoggingFilter
 * model, which the constructor creates empty. Each property reads and writes the model directly
 * and raises a change notification only when the value differs, so the model is the single store
 * of filter state. A user is picked through an auto-complete source that searches users by name
 * through the security admin service, and the chosen user's login is copied into the model's
 * author field. Entity types are chosen through a lazily built collection bound to the model's
 * list of type names. ResetFilter clears the criteria and scopes the filter back to the current
 * property.
 */
using System;
using System.Collections;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Entities.Logging;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.WPF.Behaviours;
using Quirco.Common.Infrastructure.Operations;
using Quirco.SimpleLocalizer;
using System.Threading.Tasks;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public sealed class LoggingFilterViewModel : ContextAwareViewModel<LoggingFilter>, ISearchFilterViewModel
    {
        private readonly ISecurityAdminServiceAsync _securityAdminServiceAsync;

        public LoggingFilterViewModel(ViewModelContext viewModelContext, ISecurityAdminServiceAsync securityAdminServiceAsync)
            : base(viewModelContext)
        {
            _securityAdminServiceAsync = securityAdminServiceAsync;
            // Starting from a fresh LoggingFilter means every property getter below can
            // dereference Model right after construction.
            var model = new LoggingFilter();
            UpdateModel(model);
        }

        #region User, who made ane action

        private UserViewModel _userViewModel;

        public UserViewModel UserViewModel
        {
            get { return _userViewModel; }
            // Besides storing the selection, the setter writes the user's login into Model.Author,
            // and a null user clears the author.
            set
            {
                // This is a reference comparison, so assigning a different view model for the same
                // user still updates the author.
                if (_userViewModel == value)
                    return;
                _userViewModel = value;
                Model.Author = value == null ? null : value.Login;
                OnPropertyChanged(() => UserViewModel);
            }
        }

        #endregion

        #region System, where actions were made

        public long? SystemId
        {
            get { return Model.SystemId; }
            set
            {
                if (Model.SystemId == value)
                    return;
                Model.SystemId = value;
                OnPropertyChanged(() => SystemId);
            }
        }

        #endregion

        #region
        public string EntityType
        {
            get { return Model.EntityType; }
            set
            {
                if (Model.EntityType == value)
                    return;
                Model.EntityType = value;
                OnPropertyChanged(() => EntityType);
            }
        }

        #endregion

        #region

        public long? EntityId
        {
            get { return Model.EntityId; }
            set
            {
                if (Model.EntityId == value)
                    return;
                Model.EntityId = value;
                OnPropertyChanged(() => EntityId);
            }
        }

        #endregion

        #region
        public DateTime? DateFrom
        {
            get { return Model.DateFrom; }
            set
            {
                if (Model.DateFrom == value)
                    return;
                Model.DateFrom = value;
                OnPropertyChanged(() => DateFrom);
            }
        }

        #endregion

        #region
        public DateTime? DateTo
        {
            get { return Model.DateTo; }
            set
            {
                if (Model.DateTo == value)
                    return;
                Model.DateTo = value;
                OnPropertyChanged(() => DateTo);
            }
        }

        #endregion

        #region
        public string Author
        {
            get { return Model.Author; }
            set
            {
                if (Model.Author == value)
                    return;
                Model.Author = value;
                OnPropertyChanged(() => Author);
            }
        }

        #endregion

        #region Skip

        /// <summary>
        /// Skip and Take are nullable paging values stored on the model; null leaves them unset
        /// there.
        /// </summary>
        public int? Skip
        {
            get { return Model.Skip; }
            set
            {
                if (Model.Skip == value)
                    return;
                Model.Skip = value;
                OnPropertyChanged(() => Skip);
            }
        }

        #endregion

        #region Take

        public int? Take
        {
            get { return Model.Take; }
            set
            {
                if (Model.Take == value)
                    return;
                Model.Take = value;
                OnPropertyChanged(() => Take);
            }
        }

        #endregion

        #region Entity Display Name - краткое название сущности

        public string EntityDisplayName
        {
            get { return Model.EntityDisplayName; }
            set
            {
                if (Model.EntityDisplayName == value)
                    return;
                Model.EntityDisplayName = value;
                OnPropertyChanged(() => EntityDisplayName);
            }
        }

        #endregion

        #region Entity Types

        private IdCollection<string, EntityTypeViewModel> _entityTypes;

        public IdCollection<string, EntityTypeViewModel> EntityTypes
        {
            get
            {
                // The collection is built once, on first access, and is bound to
                // Model.EntityTypes, so that list is created if it is missing to give the
                // collection something to write into.
                if (_entityTypes == null)
                {
                    if (Model.EntityTypes == null)
                        Model.EntityTypes = new System.Collections.Generic.List<string>();

                    // Arguments: the entity type dictionary as the source, the model's list of
                    // names as stored ids, Name as the id of each entry, and a lookup from an id
                    // back to the first dictionary entry whose Name matches exactly, or null when
                    // none does.
                    _entityTypes = new IdCollection<string, EntityTypeViewModel>(Dictionaries.EntityType, Model.EntityTypes, a => a.Name, id => Dictionaries.EntityType.FirstOrDefault(et => et.Name.Equals(id)));
                }
                return _entityTypes;
            }
        }

        #endregion

        #region
        private AutoCompleteBoxItemsViewModel _userAutoCompleteBoxItemsViewModel;

        public AutoCompleteBoxItemsViewModel UserAutoCompleteBoxItemsViewModel
        {
            get
            {
                if (_userAutoCompleteBoxItemsViewModel == null)
                {
                    // Created once, on first access, with the context's task manager running the
                    // searches.
                    _userAutoCompleteBoxItemsViewModel = new AutoCompleteBoxItemsViewModel(
                        Context.TaskManager,
                        lastName =>
                            new Operation<IEnumerable>(SimpleLocalizerMixin.Loc("Loading the users"), new Task<IEnumerable>(() => _securityAdminServiceAsync.GetUsersByFioAsync(lastName, null, null).Result.ToList()), false),
                        false, // Обновлять если пусто
                        false, // Обновлять если получен focus
                        models =>
                            models.OfType<Quirco.Common.Entities.Security.User>()
                                .Select(model => new UserViewModel(model, Context))); // Преобразование моделей во вью модели
                }
                return _userAutoCompleteBoxItemsViewModel;
            }
        }

        #endregion

        public void ResetFilter()
        {
            // Selected entity types are cleared through the collection so that its bound view
            // models and the model's name list stay in step.
            this.EntityTypes.SelectedViewModels.Clear();
            
            // Clearing the user also nulls Model.Author through its setter; the Author assignment
            // below then finds the value unchanged.
            this.UserViewModel = null;
            this.EntityDisplayName = null;
            this.Skip = null;
            this.Take = null;
            this.Author = null;
            this.DateTo = null;
            this.DateFrom = null;
            this.EntityId = null;
            this.EntityType = null;

            // The system is not cleared but set to the current property from the security context,
            // so a reset filter stays scoped to that property.
            this.SystemId = this.Context.SecurityContext.CurrentPropertyId;
        }

    }
}
