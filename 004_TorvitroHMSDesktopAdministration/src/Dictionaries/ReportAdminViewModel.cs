/*
 * View models for editing administration dictionaries. ReportListViewModel loads, refreshes and
 * saves reports through the administration service, and wraps each report in a
 * ReportAdminViewModel. ReportAdminViewModel and LocationAdminViewModel form trees with no stored
 * child links: each item finds its parent by searching the shared AllItems sequence, and finds its
 * children by asking every item in AllItems for its parent. PropertyAdminViewModel lets only the
 * "installer" identity save, and gives a new property five default guest classes. Each admin view
 * model stores its services before calling UpdateModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities;
using Quirco.Common.Mvvm.Collections;
using Torvitro.HMS.Desktop.AdministrationModule.Dictionaries;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    /// <summary>
    /// List of reports for the administration module. Its load, refresh and save operations each
    /// wrap one call to the administration service, and each loaded report is wrapped by
    /// BuildViewModel.
    /// </summary>
    public class ReportListViewModel : HierarchicalDictionaryListViewModel<ReportAdminViewModel, Entities.Dictionaries.Report>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;

        /// <summary>
        /// Gives a new report an empty ChildReports list, so code that reads its children does not
        /// meet null before the first save.
        /// </summary>
        protected override Entities.Dictionaries.Report CreateModel()
        {
            Entities.Dictionaries.Report res = base.CreateModel();
            res.ChildReports = new List<Entities.Dictionaries.Report>();
            return res;
        }

        public ReportListViewModel(IAdministrationServiceAsync adminService,
            IInfrastructureServiceAsync infrastructureService, 
            ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        /// <summary>
        /// Uses the constructor without allItems, so this call leaves AllItems unassigned on the
        /// new item.
        /// </summary>
        protected override ReportAdminViewModel BuildViewModel(Report model)
        {
            return new ReportAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<Report>> RefreshAllTask()
        {
            return new Operation<List<Report>>(SimpleLocalizerMixin.Loc("RefreshAllTask"), _adminService.RefreshAllReportsAsync());
        }

        protected override Operation<List<Report>> GetAllTask()
        {
            return new Operation<List<Report>>(SimpleLocalizerMixin.Loc("GetAllTask"), _adminService.GetAllReportsAsync());
        }

        /// <summary>
        /// Sends only the models returned by GetChangedModels, so unchanged reports are not part of
        /// the save call.
        /// </summary>
        protected override Operation<List<Report>> SaveTask()
        {
            return new Operation<List<Report>>("SaveTask", _adminService.SaveReportsAsync(GetChangedModels()));
        }
    }

    /// <summary>
    /// Tree node for a report. It keeps no child list of its own: both Parent and ChildItems are
    /// computed from AllItems on every read.
    /// </summary>
    public class ReportAdminViewModel : ReportViewModel, IHierarchicalViewModel<ReportAdminViewModel, Entities.Dictionaries.Report>
    {
        #region Private/Protected Data Members

        protected  IAdministrationServiceAsync AdministrationService;

        #endregion

        #region Constructor(s)


        /// <summary>
        /// Use this constructor when the full item set is already known. The parent and child
        /// lookups read AllItems and need it set.
        /// </summary>
        public ReportAdminViewModel(Entities.Dictionaries.Report model, ViewModelContext context, 
            IAdministrationServiceAsync administrationService,
            IInfrastructureServiceAsync infrastructureService,
            IEnumerable<IHierarchicalViewModel<ReportAdminViewModel, Entities.Dictionaries.Report>> allItems)
            : this(model, context, administrationService, infrastructureService)
        {
            AllItems = allItems;
        }


        /// <summary>
        /// The services are stored before UpdateModel runs, so any model-update handling it
        /// triggers can already use them.
        /// </summary>
        public ReportAdminViewModel(Entities.Dictionaries.Report model, ViewModelContext context, 
            IAdministrationServiceAsync administrationService,
            IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            WithInfrastructureService(infrastructureService);
            AdministrationService = administrationService;
            UpdateModel(model);
        }

        #endregion

        #region Public Members

        #region IHierarchicalViewModel<ReportAdminViewModel,Report> Members

        #region Properties

        /// <summary>
        /// Implemented explicitly, so callers reach it only through the IHierarchicalViewModel
        /// interface. ChildItems calls it through that interface.
        /// </summary>
        ReportAdminViewModel IHierarchicalViewModel<ReportAdminViewModel, Entities.Dictionaries.Report>.Parent
        {
            get
            {
                // Matches the parent by model reference or by ParentReportId. SingleOrDefault
                // throws if more than one item matches. The item itself is excluded, and a new
                // report is matched only by reference, since its Id is not assigned yet.
                return AllItems.OfType<ReportAdminViewModel>().SingleOrDefault(i => { return (object.Equals(i.Model, Model.ParentReport) || (!i.Model.IsNew && i.Model.Id == Model.ParentReportId)) && !object.ReferenceEquals(i, this); });
            }
            // Writes both the parent reference and ParentReportId, so both branches of the
            // getter's match agree. For a parent that is not yet saved, the copied Id is whatever
            // the unsaved model holds. If the new parent's model equals the current one, nothing
            // changes and no notification is raised.
            set
            {
                if (!object.Equals(Model.ParentReport, value.Model))
                {
                    Model.ParentReport = value.Model;
                    Model.ParentReportId = value.Model.Id;
                    OnPropertyChanged("Parent");
                }
            }
        }

        /// <summary>
        /// Scans AllItems and keeps the items whose Parent is this node. Each Parent read scans
        /// AllItems again, so one read costs n × n comparisons for n items. For example, 50 items
        /// means 2,500 checks.
        /// </summary>
        public IEnumerable<ReportAdminViewModel> ChildItems
        {
            get
            {
                return AllItems.Where(x => object.Equals(x.Parent, this)).OfType<ReportAdminViewModel>();
            }
            // Replaces the whole lookup set with the given children. Later Parent and ChildItems
            // reads on this node then search only that set.
            set
            {
                AllItems = value.Cast<IHierarchicalViewModel<ReportAdminViewModel, Entities.Dictionaries.Report>>().ToList();
                OnPropertyChanged("ChildItems");
            }
        }

        public IEnumerable<IHierarchicalViewModel<ReportAdminViewModel, Entities.Dictionaries.Report>> AllItems { get; set; }

        #endregion

        #endregion

        #endregion

    }

    /// <summary>
    /// Tree node for a location. It follows the report pattern, with two differences in how new
    /// items are handled.
    /// </summary>
    public class LocationAdminViewModel : LocationViewModel, IHierarchicalViewModel<LocationAdminViewModel, Entities.Dictionaries.Location>
    {
        #region Private/Protected Data Members

        protected IAdministrationServiceAsync AdministrationService;

        #endregion

        #region Constructor(s)

        public LocationAdminViewModel(Entities.Dictionaries.Location model, ViewModelContext context, 
            IAdministrationServiceAsync administrationService,
            IInfrastructureServiceAsync infrastructureService,
            IEnumerable<IHierarchicalViewModel<LocationAdminViewModel, Entities.Dictionaries.Location>> allItems)
            : this(model, context, administrationService, infrastructureService)
        {
            AllItems = allItems;
        }


        public LocationAdminViewModel(Entities.Dictionaries.Location model, ViewModelContext context, 
            IAdministrationServiceAsync administrationService,
            IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            WithInfrastructureService(infrastructureService);
            AdministrationService = administrationService;
            UpdateModel(model);
        }

        #endregion

        #region Public Members

        #region IHierarchicalViewModel<LocationAdminViewModel,Location> Members

        #region Properties

        /// <summary>
        /// The getter matches a parent by reference or by ParentLocationId, with no IsNew check. It
        /// excludes candidates by model equality rather than by view model identity.
        /// SingleOrDefault throws if two items match.
        /// </summary>
        LocationAdminViewModel IHierarchicalViewModel<LocationAdminViewModel, Entities.Dictionaries.Location>.Parent
        {
            get
            {
                return AllItems.OfType<LocationAdminViewModel>().SingleOrDefault(i => { return (object.Equals(i.Model, Model.ParentLocation) || i.Model.Id == Model.ParentLocationId) && !object.Equals(i.Model, Model); });
            }
            set
            {
                if (!object.Equals(Model.ParentLocation, value.Model))
                {
                    Model.ParentLocation = value.Model;
                    // ParentLocationId is copied only from a saved parent. For an unsaved parent,
                    // the Id keeps its earlier value and only the reference links the two.
                    if(!value.Model.IsNew)
                    {
                        Model.ParentLocationId = value.Model.Id;
                    }
                    OnPropertyChanged("Parent");
                }
            }
        }

        /// <summary>
        /// Same scan as the report version: the items in AllItems whose Parent resolves to this
        /// node.
        /// </summary>
        public IEnumerable<LocationAdminViewModel> ChildItems
        {
            get
            {
                return AllItems.Where(x => object.Equals(x.Parent, this)).OfType<LocationAdminViewModel>();
            }
            // Replaces AllItems with the given items, so later lookups search only them.
            set
            {
                AllItems = value.Cast<IHierarchicalViewModel<LocationAdminViewModel, Entities.Dictionaries.Location>>().ToList();
                OnPropertyChanged("ChildItems");
            }
        }

        public IEnumerable<IHierarchicalViewModel<LocationAdminViewModel, Entities.Dictionaries.Location>> AllItems { get; set; }

        #endregion

        #endregion

        #endregion
    }

    /// <summary>
    /// Editor for a property. Saving is limited to one identity, and OnModelUpdated gives a new
    /// property default guest classes.
    /// </summary>
    public class PropertyAdminViewModel : PropertyViewModel
    {
        #region Custom Commands

        /// <summary>
        /// Builds an Operation around a Task that is created but not started here. When that task
        /// runs, it saves this single model through SaveProperties and returns the first result, or
        /// null if none comes back.
        /// </summary>
        protected override Quirco.Common.Infrastructure.Operations.Operation<Torvitro.HMS.Entities.Dictionaries.Property> GetSaveOperation(Quirco.Common.Infrastructure.Confirmations.NotificationContainer container)
        {
            return new Operation<Entities.Dictionaries.Property>(
              SimpleLocalizerMixin.Loc("Saving"),
              new Task<Entities.Dictionaries.Property>(() =>
              {
                  return AdministrationService.SaveProperties(new[] { Model }).FirstOrDefault();
              })
          );
        }

        #endregion

        #region Protected/Private Data Members

        protected IAdministrationServiceAsync AdministrationService;

        #endregion

        #region Public Members

        /// <summary>
        /// Reassigns Configuration before the base save.
        /// </summary>
        public override void SaveModel(bool keepCardOpen = false, Action successCallback = null)
        {
            //Произвдит пересчет Hash т.к. указали, что в модели использовать хэш, в противном случае будет происходить ничего
            Model.Configuration = Model.Configuration;
            base.SaveModel(keepCardOpen, successCallback);
        }

        /// <summary>
        /// True only when the current thread principal's identity name is exactly "installer". The
        /// comparison is ordinal and case-sensitive.
        /// </summary>
        public bool AllowEdit
        {
            get
            {
                return System.Threading.Thread.CurrentPrincipal.Identity.Name == "installer";
            }
        }

        /// <summary>
        /// Both conditions must hold: whatever the base class requires, and the installer identity.
        /// </summary>
        protected override bool CmdSaveCanExecute()
        {
            return base.CmdSaveCanExecute() && AllowEdit;
        }

        protected override void OnModelUpdated()
        {
            base.OnModelUpdated();
            // Guarantees a non-null GuestClasses list on every model, new or loaded.
            if (Model.GuestClasses == null)
            {
                Model.GuestClasses = new List<Entities.Dictionaries.GuestClass>();
            }

            // Seeds defaults only for a new property with no guest classes. A loaded property, or
            // a new one that already has classes, is left unchanged.
            if (Model.IsNew && (Model.GuestClasses == null || !Model.GuestClasses.Any()))
            {
                // Five child classes Child1 to Child5, where Code and SystemCode hold the same
                // kind value. Only Child1 and Child2 settle on a main place.
                var child1 = new Entities.Dictionaries.GuestClass { Name = "Ребенок 1", SystemCode = Entities.Dictionaries.GuestClass.Kind.Child1, Code = Entities.Dictionaries.GuestClass.Kind.Child1, DoSettleOnMainPlace = true, GuestClassType = GuestClassType.Child1 };
                var child2 = new Entities.Dictionaries.GuestClass { Name = "Ребенок 2", SystemCode = Entities.Dictionaries.GuestClass.Kind.Child2, Code = Entities.Dictionaries.GuestClass.Kind.Child2, DoSettleOnMainPlace = true, GuestClassType = GuestClassType.Child2 };
                var child3 = new Entities.Dictionaries.GuestClass { Name = "Ребенок 3", SystemCode = Entities.Dictionaries.GuestClass.Kind.Child3, Code = Entities.Dictionaries.GuestClass.Kind.Child3, DoSettleOnMainPlace = false, GuestClassType = GuestClassType.Child3 };
                var child4 = new Entities.Dictionaries.GuestClass { Name = "Ребенок 4", SystemCode = Entities.Dictionaries.GuestClass.Kind.Child4, Code = Entities.Dictionaries.GuestClass.Kind.Child4, DoSettleOnMainPlace = false, GuestClassType = GuestClassType.Child4 };
                var child5 = new Entities.Dictionaries.GuestClass { Name = "Ребенок 5", SystemCode = Entities.Dictionaries.GuestClass.Kind.Child5, Code = Entities.Dictionaries.GuestClass.Kind.Child5, DoSettleOnMainPlace = false, GuestClassType = GuestClassType.Child5 };

                // Added through the GuestClasses view model collection rather than the model list,
                // using the services set in the constructor.
                GuestClasses.Add(new GuestClassAdminViewModel(child1, Context, AdministrationService, InfrastructureService));
                GuestClasses.Add(new GuestClassAdminViewModel(child2, Context, AdministrationService, InfrastructureService));
                GuestClasses.Add(new GuestClassAdminViewModel(child3, Context, AdministrationService, InfrastructureService));
                GuestClasses.Add(new GuestClassAdminViewModel(child4, Context, AdministrationService, InfrastructureService));
                GuestClasses.Add(new GuestClassAdminViewModel(child5, Context, AdministrationService, InfrastructureService));
            }
        }

        /// <summary>
        /// Built once, on the first read after Model.CustomFieldValues is non-null, and then
        /// cached. Later reads return the same wrapper. While the model list is null, the property
        /// returns null.
        /// </summary>
        private NestedObservableCollection<CustomFieldValue, Infrastructure.CustomFields.CustomFieldValueViewModel> _customFieldValues;
        public NestedObservableCollection<CustomFieldValue, Infrastructure.CustomFields.CustomFieldValueViewModel> CustomFieldValues
        {
            get
            {
                if (_customFieldValues == null && Model.CustomFieldValues != null)
                {
                    // The first lambda wraps each existing value in a view model that uses
                    // Dictionaries. The second lambda creates an empty CustomFieldValue for items
                    // added through the collection.
                    _customFieldValues = new NestedObservableCollection<CustomFieldValue, Infrastructure.CustomFields.CustomFieldValueViewModel>(Model.CustomFieldValues,
                        cfv => new Infrastructure.CustomFields.CustomFieldValueViewModel(cfv, Dictionaries),
                        () => new CustomFieldValue());

                    // The wrapper is sorted by SortOrder once, at creation.
                    _customFieldValues.Sort(a => a.SortOrder);
                }
                return _customFieldValues;
            }
        }

        /// <summary>
        /// Returns a new dictionary on every read, mapping two posting modes to their localized
        /// labels.
        /// </summary>
        public Dictionary<FolioPostBeforehandMode, String> PostBeforehandModes
        {
            get
            {
                return new Dictionary<FolioPostBeforehandMode, String> {
                    {FolioPostBeforehandMode.TransactionDateToCurrentHotelDate, SimpleLocalizerMixin.Loc("The date of the transaction is equal to the date of the hotel")},
                    {FolioPostBeforehandMode.TransactionDateToFuturePlannedNumber, SimpleLocalizerMixin.Loc("Transaction date equals future planned number")},
                };
            }
        }

        #endregion

        #region Constructor(s)



        /// <summary>
        /// The services are set before UpdateModel, because OnModelUpdated may pass
        /// AdministrationService and InfrastructureService to new GuestClassAdminViewModel
        /// instances.
        /// </summary>
        public PropertyAdminViewModel(Entities.Dictionaries.Property model, ViewModelContext context, 
            IAdministrationServiceAsync administrationService,
            IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            WithInfrastructureService(infrastructureService);
            AdministrationService = administrationService;
            UpdateModel(model);
        }

        #endregion
    }

    /// <summary>
    /// Wrapper for a country that adds the administration service to the base view model.
    /// </summary>
    public class CountryAdminViewModel : CountryViewModel
    {
        #region Private/Protected Data Members

        protected IAdministrationServiceAsync AdministrationService;

        #endregion

        public CountryAdminViewModel(Entities.Dictionaries.Country model, ViewModelContext context, 
            IAdministrationServiceAsync administrationService,
            IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            // Follows the same order as the other admin view models: services first, then
            // UpdateModel.
            WithInfrastructureService(infrastructureService);
            AdministrationService = administrationService;
            UpdateModel(model);
        }
    }
}
