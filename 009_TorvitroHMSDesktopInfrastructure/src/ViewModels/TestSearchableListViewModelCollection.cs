/*
 * Combines a list view model collection with a search filter view model and supplies the filter's
 * commands. There is a search command that reloads the list and a command that resets the filter.
 * The filter is reset once at construction, and a later reset only clears the filter without
 * reloading. Refresh goes through OnBeforeRefresh, which subclasses can override to prepare data
 * or cancel the reload. InitializeFilterCommands is virtual, so subclasses can change the command
 * list.
 */
namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Input;

    using Quirco.Common.Entities;
    using Quirco.Common.Mvvm.Commands;
    using Quirco.Common.Mvvm.ViewModels;
    using Quirco.SimpleLocalizer;

    using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;

    using Prism.Commands;

    /// <summary>
    /// Модель вида + события и функции по управлению ими
    /// </summary>
    public class TestSearchableListViewModelCollection<TViewModel, TModel, TFilter> : ViewModel, IHasSearchFilter
        where TViewModel : ViewModel<TModel>
        where TModel : class, new()
        where TFilter : ViewModel, ISearchFilterViewModel
    {
        #region Поля

        /// <summary>
        /// Обновить модели
        /// </summary>
        private NamedCommand _refreshCommand;

        private readonly TFilter _filter;

        /// <summary>
        /// The collection that Refresh reloads; it is never replaced.
        /// </summary>
        private readonly ListViewModelCollection<TViewModel, TModel> _listViewModelCollection;

        private NamedCommand _cmdResetFilter;

        private ObservableCollection<ICommand> _filterCommands;

        /// <summary>
        /// Localized when the field is initialized. It is only read when FilterCommands is first
        /// built.
        /// </summary>
        private string _commandNameCmdRefresh = SimpleLocalizerMixin.Loc("Find");

        #endregion

        #region Конструкторы

        public TestSearchableListViewModelCollection(ListViewModelCollection<TViewModel, TModel> listViewModelCollection, TFilter filter)
        {
            _listViewModelCollection = listViewModelCollection;

            // инициализация
            _filter = filter;
            // The reset runs before anything binds, so the filter starts out cleared.
            Filter.ResetFilter();
        }

        #endregion

        #region Свойства

        private ListViewModelCollection<TViewModel, TModel> SourceCollection => _listViewModelCollection;

        public TFilter Filter => _filter;

        /// <summary>
        /// The explicit interface member exposes the same filter instance through the non-generic
        /// interface.
        /// </summary>
        ISearchFilterViewModel IHasSearchFilter.Filter => Filter;

        /// <summary>
        /// Built once on first read, so the result of any override is cached.
        /// </summary>
        public ObservableCollection<ICommand> FilterCommands => _filterCommands ?? (_filterCommands = InitializeFilterCommands(new ObservableCollection<ICommand>()));

        #endregion //Свойства

        #region Команды

        /// <summary>
        /// Общая команда формирует все основные команды для фильтра (Обновить, Сбросить фильтр)
        /// </summary>
        /// <param name="commands"></param>
        /// <returns></returns>
        public virtual ObservableCollection<ICommand> InitializeFilterCommands(ObservableCollection<ICommand> commands)
        {
            // The search command reuses CmdRefresh's action under the name current at this moment.
            // Set CommandNameCmdRefresh before FilterCommands is first read. CmdResetFilter is the
            // same cached instance its property returns.
            commands.Add(new NamedCommand(CommandNameCmdRefresh, CmdRefresh).WithKind(CommandKind.Navigation).WithIcon("\uF002", false).WithDefaultFlag());
            commands.Add(CmdResetFilter);
            return commands;
        }

        /// <summary>
        /// Обновить данные
        /// </summary>
        public NamedCommand CmdRefresh => _refreshCommand ?? (_refreshCommand = new NamedCommand(SimpleLocalizerMixin.Loc("Refresh"), new DelegateCommand(Refresh, () => true)).WithIcon("\uF021").WithDefaultFlag());

        /// <summary>
        /// Команда - сбросить фильтр
        /// </summary>
        public NamedCommand CmdResetFilter => _cmdResetFilter ?? (_cmdResetFilter = new NamedCommand(SimpleLocalizerMixin.Loc("Clear filter"), new DelegateCommand(ResetFilter, () => true)).WithIcon("\uF00D"));

        #endregion

        #region Методы

        protected void ResetFilter()
        {
            Filter.ResetFilter();
        }

        public string CommandNameCmdRefresh
        {
            get { return _commandNameCmdRefresh; }
            set
            {
                _commandNameCmdRefresh = value;
                OnPropertyChanged(nameof(CommandNameCmdRefresh));
            }
        }

        protected virtual void Refresh()
        {
            // When OnBeforeRefresh returns false, the list is left as it is.
            if (OnBeforeRefresh())
            {
                SourceCollection.RefreshPublic();
            }
        }

        /// <summary>
        /// Возможность загрузки справочников перед обновлением
        /// </summary>
        /// <returns></returns>
        protected virtual bool OnBeforeRefresh()
        {
            return true;
        }

        #endregion

    }
}
