/*
 * Drives the property dashboard: it keeps a report date and a selected room category, and the date
 * commands and a category change start a reload through the property service. A reload builds a
 * DashboardRequest from the current property, date and category and runs it on the task manager.
 * The result goes to OnModelLoaded only if no newer reload has started. Previous-day is enabled
 * only while the date is after the property's current date.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.PropertyService;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Infrastructure.Configuration;
using Quirco.Common.Infrastructure.Operations;
using Prism.Commands;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.PropertyModule.PropertyDashboard
{
    /// <summary>
    /// A null id, used by the All tab, is sent as a null RoomCategoryId.
    /// </summary>
    public class RoomTypeCategoryTabItem
    {
        public long? RoomTypeCategoryId { get; set; }
        public string Title { get; set; }
    }

    public class PropertyDashboardViewModel : PropertyDashboardContentsViewModel
    {
	    private readonly ViewModelContext _context;
        readonly IPropertyServiceAsync _propertyService;
        private NamedCommand _cmdNextDate;
        private NamedCommand _cmdPrevDate;
	    private DelegateCommand _cmdRefresh;
	    private DateTime _reportDate;
	    /// <summary>
	    /// Incremented on each reload; a completion whose captured value no longer matches this
	    /// counter is dropped.
	    /// </summary>
	    private int _loadVersion;

        /// <summary>
        /// Sets the date, which refreshes command states, and installs an empty model; no load is
        /// started here.
        /// </summary>
        public PropertyDashboardViewModel(IPropertyServiceAsync propertyService, ViewModelContext context)
            : base(context)
        {
            _propertyService = propertyService;
	        _context = context;

            ReportDate = _context.CurrentProperty.CurrentDate;
            UpdateModel(new PropertyDashboardContents());
        }

        /// <summary>
        /// Chooses between two localized titles using the SanatoriumMode configuration flag.
        /// </summary>
        public override string DisplayName { get
        {
            if (ConfigurationManager.Get<bool>("SanatoriumMode"))
                return "PropertyDashboardViewModel_СводкаПоСанаторию".Loc();
            return "PropertyDashboardViewModel_СводкаПоГостинице".Loc();
        } }

	    /// <summary>
	    /// The setter only notifies and re-queries command states; callers must reload afterwards
	    /// themselves.
	    /// </summary>
	    [UiAspect]
	    public DateTime ReportDate
	    {
		    get { return _reportDate; }
		    set
		    {
			    _reportDate = value;
                OnPropertyChanged("ReportDate");
                RefreshCommands();
		    }
	    }

        public DelegateCommand CmdRefresh
        {
            get { return _cmdRefresh ?? (_cmdRefresh = new DelegateCommand(CmdRefreshExecute)); }
        }

	    public NamedCommand CmdNextDate
	    {
		    get { return _cmdNextDate ?? (_cmdNextDate = new NamedCommand("CleaningCompletionListViewModel_CmdNextDate_СледующийДень".Loc(),
                new DelegateCommand(CmdNextDateExecute)).WithIcon("\uF061", true)); }
	    }
	    public NamedCommand CmdPrevDate
	    {
		    get { return _cmdPrevDate ?? (_cmdPrevDate = new NamedCommand("CleaningCompletionListViewModel_CmdPrevDate_ПредыдущийДень".Loc(),
                new DelegateCommand(CmdPrevDateExecute,CmdPrevDateCanExecute)).WithIcon("\uF060", true)); }
	    }


        private void CmdRefreshExecute()
        {
            ReloadModel(true);
        }

	    private void CmdNextDateExecute()
	    {
		    // Changing the date updates commands and reloads the data for the new date.
		    ReportDate = ReportDate.AddDays(1);
		    ReloadModel();
	    }

	    /// <summary>
	    /// Strictly after the current date, so going back stops there. Example: current date the
	    /// 10th, report date the 11th allows one step back, and then the command disables.
	    /// </summary>
	    private bool CmdPrevDateCanExecute()
	    {
		    return ReportDate > _context.CurrentProperty.CurrentDate;
	    }

	    private void CmdPrevDateExecute()
        {
		    ReportDate = ReportDate.AddDays(-1);
		    ReloadModel();
	    }

	    protected void RefreshCommands()
        {
            CmdNextDate.RaiseCanExecuteChanged();
            CmdRefresh.RaiseCanExecuteChanged();
            CmdPrevDate.RaiseCanExecuteChanged();
        }
        /// <summary>
        /// Moves a report date that is earlier than the property's current date forward to it
        /// before base activation, comparing the date parts only.
        /// </summary>
        protected override void OnActivated()
        {
            if (ReportDate.Date < _context.CurrentProperty.CurrentDate.Date)
            {
                ReportDate = _context.CurrentProperty.CurrentDate;    
            }
            base.OnActivated();
        }



        /// <summary>
        /// Does nothing when no operation is returned. Errors reach OnError whatever the version.
        /// </summary>
        public override void ReloadModel(bool force=false)
        {
            var op = GetLoadOperation();
            if (op!=null)
            {
                // A load started earlier is ignored once a newer load has been started.
                var version = ++_loadVersion;
                TaskManager.Execute(op, m => { if (version == _loadVersion) OnModelLoaded(m); }, ex => 
                    OnError(op, ex));
            }
        }

        protected override  Operation<PropertyDashboardContents> GetLoadOperation()
        {
            var property = _context.CurrentProperty;
            // Exact equality with the current date adds the present time of day. Example: current
            // date at midnight and the time now 14:30 gives a request at 14:30 that day; other
            // dates are sent unchanged.
            var date = ReportDate==property.CurrentDate
                ? ReportDate.Add(DateTime.Now.TimeOfDay)
                : ReportDate;

            var request = new DashboardRequest
                          {
                              PropertyId = property.Id,
                              Date = date,
                              RoomCategoryId =  SelectedCategory?.RoomTypeCategoryId
                          };

            return new Operation<PropertyDashboardContents>(
                "Downloading summary by property".Loc(),
                _propertyService.GetDashboardContentsAsync(request));
        }

        public override NamedCommand CmdCancel
        {
            get { return null; }
        }

        /// <summary>
        /// Built once, on first read, from the active room categories, with the All tab at index 0;
        /// later dictionary changes are not picked up.
        /// </summary>
        private ObservableCollection<RoomTypeCategoryTabItem> _categoryTabs;
        public ObservableCollection<RoomTypeCategoryTabItem> CategoryTabs
        {
            get
            {
                if(_categoryTabs == null)
                {
                    _categoryTabs = new ObservableCollection<RoomTypeCategoryTabItem>(
                    _context.Dictionaries.RoomTypeCategory.GetAllActive()
                        .Select(c => new RoomTypeCategoryTabItem() { RoomTypeCategoryId = c.Id, Title = c.Name }));
                    _categoryTabs.Insert(0, new RoomTypeCategoryTabItem() {Title = "All".Loc()});
                }
                return _categoryTabs;
            }
        }

        private RoomTypeCategoryTabItem _selectedCategory;
        [UiAspect]
        public RoomTypeCategoryTabItem SelectedCategory
        {
            get { return _selectedCategory; }
            set
            {
                // Reloads only when a different tab is selected; selecting the same item again
                // does nothing.
                if (_selectedCategory != value)
                {
                    _selectedCategory = value;
                    OnPropertyChanged("SelectedCategory");
                    ReloadModel();
                }
            }
        }
    }
}
