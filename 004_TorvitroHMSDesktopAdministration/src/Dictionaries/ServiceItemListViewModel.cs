/*
 * Lists service items in the administration dictionary and adds Excel import and export of their
 * prices on top of the generic dictionary list. The base DictionaryListViewModel drives loading
 * and saving through the three Operation factories at the bottom, each wrapping one administration
 * service call, and gets one ServiceItemAdminViewModel per entity from BuildViewModel. The import
 * and export commands hand the list itself to ServiceItemPricesReport. Import therefore edits the
 * loaded rows in place and then saves them through the same SaveTask path as a manual edit.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Microsoft.Win32;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.SimpleLocalizer;
using Prism.Commands;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class ServiceItemListViewModel : DictionaryListViewModel<ServiceItemAdminViewModel, ServiceItem>
    {
        #region Служебные

        #region Экспорт цен услуг

        /// <summary>
        /// Created by CmdImportServiceItems on its first read and reused afterwards, so every
        /// caller gets the same command instance; the export command below is cached the same way.
        /// </summary>
        NamedCommand _cmdImportServiceItems;

        public NamedCommand CmdImportServiceItems
        {
            get
            {
                if (_cmdImportServiceItems == null)
                {
                    _cmdImportServiceItems = new NamedCommand(Loc("Import services from excel"),
                        new DelegateCommand(CmdImportServiceItemsExecute)).WithIcon("\uF093", true);
                }
                return _cmdImportServiceItems;
            }
        }

        NamedCommand _cmdExportServiceItems;

        public NamedCommand CmdExportServiceItems
        {
            get
            {
                if (_cmdExportServiceItems == null)
                {
                    _cmdExportServiceItems = new NamedCommand(Loc("Export services to excel"),
                        new DelegateCommand(CmdExportServiceItemsExecute)).WithIcon("\uF019", true);
                }
                return _cmdExportServiceItems;
            }
        }

        /// <summary>
        /// Asks for a target path and offers a localized default file name. A cancelled dialog
        /// returns false or null, and then nothing is written. The report is built from the rows
        /// currently held in this list.
        /// </summary>
        void CmdExportServiceItemsExecute()
        {
            var dialog = new SaveFileDialog();
            dialog.Filter = "Excel files (*.xlsx)|*.xlsx";
            dialog.FileName = string.Format(Loc("Services.xlsx"));
            if (dialog.ShowDialog() == true)
            {
                var report = new ServiceItemPricesReport(Context);
                report.Save(this, dialog.FileName);
            }
        }

        /// <summary>
        /// Runs load, apply, mark dirty, notify and save in that order. If Load throws an
        /// IOException, nothing has been applied to the list yet and only the error notice is
        /// shown. Only IOException is caught here, so any other exception from loading or applying
        /// leaves this method.
        /// </summary>
        void CmdImportServiceItemsExecute()
        {
            var dialog = new OpenFileDialog();
            dialog.Filter = "Excel files (*.xlsx)|*.xlsx";
            if (dialog.ShowDialog() == true)
            {
                try
                {
                    var report = new ServiceItemPricesReport(Context);
                    report.Load(dialog.FileName);
                    report.ApplyToServiceItemList(this);
                    // Set after the prices are applied, so the list reports pending changes by the
                    // time Save runs.
                    HasChanges = true;
                    Context.NotificationsManager.Show(NotificationLevel.Info,
                        Loc("Downloading the prices by the variants"),
                        Loc("Downloading the price of variants has been completed successfully"));
                    // Save reaches the server through SaveTask, which sends only the models that
                    // GetChangedModels returns.
                    Save();
                }
                catch (IOException ex)
                {
                    Context.NotificationsManager.Show(NotificationLevel.Error,
                        Loc("An error while opening the file"), ex.Message, ex.StackTrace);
                }
            }
        }

        #endregion //Экспорт цен услуг

        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;

        /// <summary>
        /// Appends import and then export after the commands the base class supplies, so they come
        /// last and in that order.
        /// </summary>
        public override ObservableCollection<ICommand> InitializeCommands(ObservableCollection<ICommand> commands)
        {
            var cmds = base.InitializeCommands(commands);
            cmds.Add(CmdImportServiceItems);
            cmds.Add(CmdExportServiceItems);
            return cmds;
        }

        /// <summary>
        /// Builds a card-activation command for the details view of the chosen item and runs it at
        /// once with a null parameter, instead of keeping it as a bound command.
        /// </summary>
        protected override void CmdOpenItemExecute(ServiceItemAdminViewModel viewModel)
        {
            new CardActivationDelegateCommand(NavigationManager, "--",
                () => new CardActivationIntent(NavigationManager, "--", "ServiceItemDetailsView", viewModel))
                .Execute(null);
        }

        /// <summary>
        /// Each new service item receives one empty variant straight away, so an added item always
        /// has at least one variant to edit.
        /// </summary>
        public override ServiceItemAdminViewModel AddNewItem(ServiceItem model = null)
        {
            var viewModel = base.AddNewItem(model);
            viewModel.ServiceVariants.AddNewItem(null);
            return viewModel;
        }

        #endregion

        public ServiceItemListViewModel(IAdministrationServiceAsync adminService,
            IInfrastructureServiceAsync infrastructureService, ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override ServiceItemAdminViewModel BuildViewModel(ServiceItem model)
        {
            return new ServiceItemAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<ServiceItem>> RefreshAllTask()
        {
            return new Operation<List<ServiceItem>>(Loc("RefreshAllTask"), _adminService.RefreshAllServiceItemsAsync());
        }

        protected override Operation<List<ServiceItem>> GetAllTask()
        {
            return new Operation<List<ServiceItem>>(Loc("GetAllTask"), _adminService.GetAllServiceItemsAsync());
        }

        /// <summary>
        /// GetChangedModels is read when this operation is built, so rows changed after the call
        /// are not part of this save.
        /// </summary>
        protected override Operation<List<ServiceItem>> SaveTask()
        {
            return new Operation<List<ServiceItem>>(Loc("SaveTask"), _adminService.SaveServiceItemsAsync(GetChangedModels()));
        }
    }
}
