/*
 * Edits one workstation in the administration module. Saving goes through the administration
 * service and ends with a notice that a restart is needed. An extra main command checks that each
 * external device module the workstation references can be loaded from disk. The check collects
 * device interfaces from ExternalDevices and FiscalPrinters and looks for each one in a Modules
 * folder next to the entry assembly. It loads every DLL found there, runs the static constructor
 * of each type, and reports success or failure for each module through the notifications manager.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Quirco.SimpleLocalizer;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Prism.Commands;
using System.Windows.Input;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class WorkstationAdminViewModel : WorkstationViewModel
    {
        #region Служебные

        protected IAdministrationServiceAsync AdministrationService;

        /// <summary>
        /// Saves the model as a one-element array and returns the first workstation that comes
        /// back, or null if the service returns none. The Task is constructed without being
        /// started, so the service call happens only once something starts it.
        /// </summary>
        protected override Operation<Workstation> GetSaveOperation(NotificationContainer container)
        {
            return new Operation<Workstation>(Loc("Saving"),
                new System.Threading.Tasks.Task<Workstation>(
                    () => this.AdministrationService.SaveWorkstations(new[] {Model}).FirstOrDefault()));
        }

        #endregion

        #region Команды

        private ICommand _cmdCheckModules;

        public ICommand CmdCheckModules
        {
            get
            {
                if (_cmdCheckModules == null)
                {
                    _cmdCheckModules = new NamedCommand(Loc("Modules check"),
                            new DelegateCommand(CmdCheckModulesExecute))
                        .WithKind(CommandKind.Checker);
                }
                return _cmdCheckModules;
            }
        }

        /// <summary>
        /// Each module is checked in its own try block, so one failing module does not stop the
        /// others. hasErrors only decides whether the final summary notice is shown.
        /// </summary>
        private void CmdCheckModulesExecute()
        {
            var exDeviceComponents = ExternalDevices.Select(x => x.ExternalDeviceInterface);
            var fiscalPrintersComponents = FiscalPrinters.Select(x => x.ExternalDeviceInterface);

            // Union drops interface entries that appear among both devices and printers, and nulls
            // are removed after the merge, so each interface is checked once. With no interfaces
            // at all the loop is skipped and the success summary still appears.
            var allComponents = exDeviceComponents.Union(fiscalPrintersComponents).Where(r => r != null).ToList();

            bool hasErrors = false;
            foreach (var component in allComponents)
            {
                // Holds the last DLL path handed to LoadFile, so the error notice names the
                // assembly being loaded. It stays null when the failure comes before any DLL, for
                // example when the folder is missing.
                string assemblyName = null;
                try
                {
                    string modulePath = Path.Combine(
                        Path.GetDirectoryName(Assembly.GetEntryAssembly().Location),
                        "Modules", component.DeviceInterfaceName);
                    // A missing folder is thrown as a plain Exception, so it is reported by the
                    // general catch below like any other failure.
                    if (!Directory.Exists(modulePath))
                        throw new Exception("Папка не обнаружена: " + modulePath);

                    // Иначе срабатывает RemoteException - Could not load file or assembly System.Windows.Interactivity
                    foreach (string dllFile in Directory.GetFiles(modulePath, "*.dll").Where(x=>!x.Contains("System.Windows.Interactivity")))
                    {
                        // Assigning inside the call records the path before loading starts, so it
                        // is set even if LoadFile itself throws.
                        var asm = Assembly.LoadFile(assemblyName = dllFile);
                        var types = asm.GetTypes();
                        foreach (var type in types) //- без этого не сработает конструктор в devices.
                        {
                            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                        }
                    }

                    Context.NotificationsManager.Show(Quirco.Common.Mvvm.Notifications.NotificationLevel.Success,
                        Loc("Loaded successfully"), LocFormat("Assemblies for module '{0}' were loaded successfully", component.DeviceInterfaceName));
                }
                catch (ReflectionTypeLoadException ex)
                {
                    // A ReflectionTypeLoadException carries one loader exception per type that
                    // could not load. Their messages are joined with semicolons for the notice,
                    // and each one is also logged on its own.
                    Context.NotificationsManager.Show(Quirco.Common.Mvvm.Notifications.NotificationLevel.Error, Loc("Error loading module"),
                        LocFormat("Errors occurred while loading module '{0}' (assembly {1})", component.DeviceInterfaceName, assemblyName),
                        String.Join(";",ex.LoaderExceptions.Select(e=>e.Message)), true);
                    hasErrors = true;

                    foreach (var exc in ex.LoaderExceptions)
                    {
                        Log.Error("Error loading module: " + component.DeviceInterfaceName, exc);
                    }
                }
                catch (Exception ex)
                {
                    Context.NotificationsManager.Show(Quirco.Common.Mvvm.Notifications.NotificationLevel.Error, Loc("Error loading module"),
                        LocFormat("An error occurred while loading the module '{0}' (assembly {1})", component.DeviceInterfaceName, assemblyName),
                        ex.Message, true);
                    hasErrors = true;

                    Log.Error("Error loading module: " + component.DeviceInterfaceName, ex);
                }

            }
            if (!hasErrors)
                Context.NotificationsManager.Show(Quirco.Common.Mvvm.Notifications.NotificationLevel.Success,
                    Loc("Modules check"), Loc("Checking the loading of external modules was successful"));
        }

        #endregion


        /// <summary>
        /// Adds the module check after the main commands that the base class supplies.
        /// </summary>
        protected override void InitializeMainCommands(ObservableCollection<ICommand> mainCommands)
        {
            base.InitializeMainCommands(mainCommands);
            mainCommands.Add(CmdCheckModules);
        }

        /// <summary>
        /// The restart notice is shown only after the base save handling has run, and it ends with
        /// the workstation's display name.
        /// </summary>
        protected override void OnModelSaved(Workstation model)
        {
            base.OnModelSaved(model);
            Context.NotificationsManager.Show(Quirco.Common.Mvvm.Notifications.NotificationLevel.Info,
                Loc("Saving the paramentres of the workstation"), Loc("Saving complete. Restart Torvitro to apply parameters") + " " + DisplayName);
        }

        /// <summary>
        /// Both services are set before UpdateModel, in the same order as the other admin
        /// dictionary view models.
        /// </summary>
        public WorkstationAdminViewModel(Workstation model, ViewModelContext context,
             IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            WithInfrastructureService(infrastructureService);
            AdministrationService = administrationService;
            UpdateModel(model);
        }
    }
}
