/*
 * Wraps one workstation fiscal printer: it exposes toolbar and menu commands for shifts, cash
 * movements and reports, and it keeps a list of device status items for display. The device client
 * is created lazily from a factory found through the service locator. Every device call goes
 * through CreateFiscalPrinterRequest and then DoFiscalPrinterRequest, which reinitializes the
 * client with the stored config under a lock. After a command runs, UpdateStatus re-polls the
 * device and replaces StateItems, which raises a change notification for the UI.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Torvitro.HMS.Desktop.Infrastructure.Cashbox;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using CommonServiceLocator;
using Prism.Commands;
using Quirco.Common.DeviceIntergration;
using Quirco.Common.DeviceIntergration.Common;
using Quirco.Common.DeviceIntergration.Fiscals;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Infrastructure.Security;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.ExternalDevices
{

    /// <summary>
    /// Рабочий фискальный принтер
    /// </summary>
    public class WorkstationFiscalPrinter : WorkstationDevice<FiscalPrinterViewModel>
    {
        /// <summary>
        /// Null until FiscalDeviceClient is first read, and cached after that.
        /// </summary>
        private IFiscalDeviceInterface _fiscalDeviceClient;
        /// <summary>
        /// Device configuration string, passed both to the factory and to every Initialize call.
        /// </summary>
        private readonly string _config;
        /// <summary>
        /// Null means the status has not been polled yet, which is why the StateItems getter
        /// triggers a poll.
        /// </summary>
        private FiscalDeviceStatusItem[] _stateItems;

        public WorkstationFiscalPrinter(FiscalPrinterViewModel deviceDescription, ViewModelContext context, string config) :
            base(deviceDescription, context)
        {
            _config = config;
        }

        protected IFiscalDeviceInterface FiscalDeviceClient
        {
            get
            {
                if (_fiscalDeviceClient == null)
                {
                    // The factory picks the implementation by the interface name in the device
                    // description. The result is cached only when it is not null, so a failed
                    // lookup is retried on the next access.
                    _fiscalDeviceClient = ServiceLocator.Current.GetInstance<IFiscalDeviceFactory>().CreateFiscalDevice(DeviceDescription.ExternalDeviceInterface.DeviceInterfaceName, _config);
                    if (_fiscalDeviceClient == null)
                    {
                        throw new FiscalCommunicationException(null, -1, "Не удалось обнаружить фискальный модуль '" + DeviceDescription.ExternalDeviceInterface.DeviceInterfaceName + "'. По какой-то причине модуль не был загружен или инициализирован.");
                    }
                }
                return _fiscalDeviceClient;
            }
        }

        public IFiscalPrinterRequest CreateFiscalPrinterRequest()
        {
            var result = FiscalDeviceClient.CreateFiscalPrinterRequest();
            // Stamps the request with this device's logical number. DoFiscalPrinterRequest rejects
            // requests whose DeviceId does not match.
            result.DeviceId = DeviceDescription.LogicalNo;
            // The cast assumes the current principal is a QuircoPrincipal; any other principal
            // type throws InvalidCastException here.
            result.ClerkName = ((QuircoPrincipal)Context.SecurityContext.CurrentPrincipal).User.GetLastNameAndInitials();
            return result;
        }

        // Cписок элементов статуса
        public FiscalDeviceStatusItem[] StateItems
        {
            get
            {
                if (_stateItems == null)
                {
                    // UpdateStatusAsync has no await, so it runs to completion inside UpdateStatus
                    // before the operation is handed to the task manager. As a result, _stateItems
                    // is already set when the next line returns it.
                    UpdateStatus();
                }
                return _stateItems;
            }
            set
            {
                _stateItems = value;
                // Raises the change notification so that status bindings refresh even when the
                // value is set from the poll.
                OnPropertyChanged(nameof(StateItems));
            }
        }

        private void UpdateStatus()
        {
            // запускается задача
            Context.TaskManager.Execute(new Operation("Опрос статуса фискального регистратора...", UpdateStatusAsync(), false));
        }

        /// <summary>
        /// Запросить статус устройства.
        /// </summary>
        private async Task UpdateStatusAsync()
        {
            try
            {
                // A missing module surfaces from the FiscalDeviceClient getter as a
                // FiscalCommunicationException, so it lands in the first catch and its message is
                // shown.
                var state = FiscalDeviceClient.GetStatus(DeviceDescription.LogicalNo);

                StateItems = state.Items;
            }
            catch (FiscalCommunicationException e)
            {
                StateItems = new[] { new FiscalDeviceStatusItem("Ошибка получения:", e.Message, ItemStatus.Error) };
            }
            catch
            {
                // Any other exception, of any type, is reduced to a single "not supported" error
                // item, and its message is discarded.
                StateItems = new[] { new FiscalDeviceStatusItem("Не поддерживается", null, ItemStatus.Error) };
            }
        }

        /// <summary>
        /// Static, so requests from every instance of this class in the process are serialized, not
        /// just requests for this device.
        /// </summary>
        private static object _syncRoot = new object();

        public IFiscalPrinterResponse DoFiscalPrinterRequest(IFiscalPrinterRequest request)
        {
            IFiscalPrinterResponse response;

            // IsAccessible reads FiscalDeviceClient, which creates the client on first use or
            // throws FiscalCommunicationException from the getter.
            if (IsAccessible && request.DeviceId == DeviceDescription.LogicalNo)
                lock (_syncRoot)
                {
                    ((ICanInitialize)FiscalDeviceClient).Initialize(_config);
                    // Initialize runs again before every request, inside the same lock, so the
                    // client is configured with _config before each call.
                    response = FiscalDeviceClient.DoFiscalPrinterRequest(request);
                }
            else
                throw new InvalidOperationException(SimpleLocalizerMixin.Loc("It is impossible to print the document, the device is not supported"));

            return response;
        }

        /// <summary>
        /// Evaluating this property can instantiate the device client, and it propagates the
        /// getter's exception when the factory returns null.
        /// </summary>
        public override bool IsAccessible =>
            FiscalDeviceClient != null;

        protected override void InitializeCommands(ObservableCollection<ICommand> commands)
        {
            // The order of additions sets the order of the commands, and each SeparatorCommand
            // splits them into groups: status, cash operations, reports, and shift operations.
            commands.Add(CmdRefreshStatus);
            commands.Add(new SeparatorCommand());
            commands.Add(CmdGetCashboxAmount);
            commands.Add(CmdPutCash);
            commands.Add(CmdTakeCash);
            commands.Add(new SeparatorCommand());
            commands.Add(CmdPrintXReport);
            commands.Add(CmdPrintStatusReport);
            commands.Add(new SeparatorCommand());
            commands.Add(CmdOpenShift);
            commands.Add(CmdPrintZReport);
        }

        private NamedCommand _cmdOpenShift;
        /// <summary>
        /// Each command is built on first access and then cached. Every command except Refresh is
        /// gated by a Cashbox permission, and CanExecute depends only on IsAccessible.
        /// </summary>
        public NamedCommand CmdOpenShift => _cmdOpenShift ?? (_cmdOpenShift = new NamedCommand(SimpleLocalizerMixin.Loc("Open shift"), new DelegateCommand(CmdOpenShiftExecute, CmdFiscalCommandCanExecute)).WithKind(CommandKind.ToolbarButton).WithExecutePermissions(TorvitroPermission.Cashbox_Access));

        private void CmdOpenShiftExecute()
        {
            ProcessCommand(FiscalDeviceOperationType.OpenShift);
        }

        private NamedCommand _cmdGetCashboxAmnount;
        public NamedCommand CmdGetCashboxAmount => _cmdGetCashboxAmnount ?? (_cmdGetCashboxAmnount = new NamedCommand(SimpleLocalizerMixin.Loc("Sum in the cashier box"), new DelegateCommand(CmdGetCashboxAmountExecute, CmdFiscalCommandCanExecute)).WithExecutePermissions(TorvitroPermission.Cashbox_Access));
        private void CmdGetCashboxAmountExecute() => ProcessCommand(FiscalDeviceOperationType.GetCashboxAmount);

        private NamedCommand _cmdPutCash;
        public NamedCommand CmdPutCash => _cmdPutCash ?? (_cmdPutCash = new NamedCommand(SimpleLocalizerMixin.Loc("Put money in the cashbox"), new DelegateCommand(CmdPutCashExecute, CmdFiscalCommandCanExecute)).WithExecutePermissions(TorvitroPermission.Cashbox_Access));
        private void CmdPutCashExecute() => DoCommandWithParameters(SimpleLocalizerMixin.Loc("Putting money in the cashbox"), FiscalDeviceOperationType.PutCash);

        private NamedCommand _cmdTakeCash;
        public NamedCommand CmdTakeCash => _cmdTakeCash ?? (_cmdTakeCash = new NamedCommand(SimpleLocalizerMixin.Loc("Withdraw money from the cashbox"), new DelegateCommand(CmdTakeCashExecute, CmdFiscalCommandCanExecute)).WithExecutePermissions(TorvitroPermission.Cashbox_Access));
        private void CmdTakeCashExecute() => DoCommandWithParameters(SimpleLocalizerMixin.Loc("Withdrawing money from the cashbox"), FiscalDeviceOperationType.TakeCash);

        private void DoCommandWithParameters(string dialogTitle, FiscalDeviceOperationType commandType)
        {
            // The dialog calls back into ProcessCommand with the amount the user entered, so the
            // device is called from inside the dialog flow.
            var dialog = new CashboxCommandDialogViewModel(dialogTitle, d => ProcessCommand(commandType, d.Amount));
            Context.ModalDialogService.ShowDialog(dialog);
            // Status is re-polled after the dialog closes, whether the user confirmed it or
            // cancelled.
            UpdateStatus();
        }

        private NamedCommand _cmdPrintXReport;
        public NamedCommand CmdPrintXReport => _cmdPrintXReport ?? (_cmdPrintXReport = new NamedCommand(SimpleLocalizerMixin.Loc("X-report"), new DelegateCommand(CmdPrintXReportExecute, CmdFiscalCommandCanExecute)).WithExecutePermissions(TorvitroPermission.Cashbox_XReport));

        private NamedCommand _cmdRefreshStatus;
        /// <summary>
        /// Refresh has no execute permission, and it calls UpdateStatus directly without going
        /// through ProcessCommand.
        /// </summary>
        public NamedCommand CmdRefreshStatus => _cmdRefreshStatus ?? (_cmdRefreshStatus = new NamedCommand(SimpleLocalizerMixin.Loc("Refresh"), new DelegateCommand(UpdateStatus, CmdFiscalCommandCanExecute)).WithIcon("\uF021", true));

        private void CmdPrintXReportExecute()
        {
            ProcessCommand(FiscalDeviceOperationType.XReport);
        }

        /// <summary>
        /// Проверка доступности устройства и возможности выполнения команды.
        /// </summary>
        private bool CmdFiscalCommandCanExecute()
        {
            return IsAccessible;
        }
        private NamedCommand _cmdPrintZReport;
        /// <summary>
        /// The Z-report command needs its own Cashbox_ZReport permission, and it is marked as the
        /// primary local command.
        /// </summary>
        public NamedCommand CmdPrintZReport => _cmdPrintZReport ?? (_cmdPrintZReport = new NamedCommand(SimpleLocalizerMixin.Loc("Z-report"), new DelegateCommand(CmdPrintZReportExecute, CmdFiscalCommandCanExecute)).WithExecutePermissions(TorvitroPermission.Cashbox_ZReport).WithKind(CommandKind.PrimaryLocalCommand));

        private NamedCommand _cmdPrintStatusReport;
        public NamedCommand CmdPrintStatusReport => _cmdPrintStatusReport ?? (_cmdPrintStatusReport = new NamedCommand(SimpleLocalizerMixin.Loc("Status report"), new DelegateCommand(CmdPrintStatusReportExecute, CmdFiscalCommandCanExecute)).WithExecutePermissions(TorvitroPermission.Cashbox_Access));

        private void CmdPrintStatusReportExecute()
        {
            ProcessCommand(FiscalDeviceOperationType.StatusInformation);
        }

        private void CmdPrintZReportExecute()
        {

            var dialog = new ConfirmDialogViewModel(SimpleLocalizerMixin.Loc("Print Z-report"), SimpleLocalizerMixin.Loc("Z-report will be printed, continue?"), SimpleLocalizerMixin.Loc("Print a report"), SimpleLocalizerMixin.Loc("CmdCancel"), null);
            // ShowDialog returns a nullable bool, so only an explicit true prints the report;
            // false or null cancels.
            if (Context.ModalDialogService.ShowDialog(dialog) == true)
            {
                ProcessCommand(FiscalDeviceOperationType.ZReport);
            }
        }

        /// <summary>
        /// Выполнить команду для фискального устройства
        /// </summary>
        /// <param name="op">Тип выполняемой команды</param>
        /// <param name="amount">Сумма операции</param>
        private void ProcessCommand(FiscalDeviceOperationType op, decimal? amount = null)
        {
            try
            {
                // Request creation sits in the outer try, so an error here, such as a failed
                // principal cast, is reported through the generic message below.
                var request = CreateFiscalPrinterRequest();
                request.OperationType = op;

                // Если передана сумма
                if (amount.HasValue)
                {
                    // Without an amount, the request keeps whatever Amount the client's factory
                    // method gave it.
                    request.Amount = amount.Value;
                }

                try
                {
                    ((ICanInitialize)FiscalDeviceClient).Initialize(_config);
                    var response = DoFiscalPrinterRequest(request);

                    if (op == FiscalDeviceOperationType.GetCashboxAmount)
                    {
                        // For a cash balance query, the device message is followed by a localized
                        // label and the amount formatted in the property's local currency. For
                        // example, a device message "OK" with amount 1500 gives "OK", a newline,
                        // then "Sum in the cashier box: " and the formatted 1500.
                        DeviceMessage = response.Message + "\n" + SimpleLocalizerMixin.Loc("Sum in the cashier box") + ": " + Context.CurrentProperty.LocalCurrency.Format(response.Amount);
                    }
                    else
                    {
                        DeviceMessage = response.Message;
                    }
                }
                catch (FiscalCommunicationException e)
                {
                    // A communication error is shown as its message only, and the status poll
                    // below still runs afterwards.
                    DeviceMessage = e.Message;
                }
                UpdateStatus();
            }
            catch (Exception e)
            {
                // The whole exception is appended, not just its message, so the user sees its type
                // and full text. This also covers the InvalidOperationException thrown by
                // DoFiscalPrinterRequest.
                DeviceMessage = SimpleLocalizerMixin.Loc("An error occurred when connecting to the fiscal printer") + ": \n" + e;
            }
        }

        /// <summary>
        /// Печать текста
        /// </summary>
        public IFiscalPrinterResponse PrintText(string text)
        {
            // Unlike ProcessCommand, printing raw text catches nothing: errors from request
            // creation or from the device go straight to the caller, and the status is not
            // refreshed afterwards.
            var request = CreateFiscalPrinterRequest();
            request.OperationType = FiscalDeviceOperationType.PrintRawString;
            request.RawCheck = text;
            return DoFiscalPrinterRequest(request);
        }
    }
}
