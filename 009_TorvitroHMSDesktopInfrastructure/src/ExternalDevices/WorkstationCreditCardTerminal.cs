/*
 * Wraps a workstation's card-terminal record as a device view model and passes every card
 * operation on to a driver resolved by name from the service locator. The driver is looked up
 * again on each access through CreditCardDeviceClient and is initialized with the record's
 * configuration XML the first time it is found uninitialized. UI commands test the PIN pad, fetch
 * short or full shift reports and close the day after a confirmation dialog. Report and close
 * results are written to DeviceMessage, and any receipt texts they return are printed on the
 * workstation's fiscal printer. Start, Stop, Initialize and IsInitialized are forwarded to the
 * same driver.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Common.Logging;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Prism.Commands;
using Quirco.Common.DeviceIntergration.CreditCard;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Notifications;
using Quirco.SimpleLocalizer;
using CommonServiceLocator;
using System.Linq;
using Quirco.Common.DeviceIntergration;
using Quirco.Common.DeviceIntergration.Common;

namespace Torvitro.HMS.Desktop.Infrastructure.ExternalDevices
{
    public class WorkstationCreditCardTerminal: WorkstationDevice<ExternalDeviceViewModel>, ICreditCardProcessingDevice, IQuircoDeviceV2, IQuircoDevice, IStartStopModule
    {
        /// <summary>
        /// A single static logger is shared by all terminal instances; only receipt-printing
        /// failures are written to it.
        /// </summary>
        protected static ILog Log = LogManager.GetLogger<WorkstationCreditCardTerminal>();
        /// <summary>
        /// Backing fields for the lazily created commands; each stays null until its property is
        /// first read.
        /// </summary>
        private NamedCommand _cmdTestPinpad;
        private NamedCommand _cmdGetShiftStatistics;
        private NamedCommand _cmdGetShiftStatisticsFull;
        private NamedCommand _cmdCloseDay;

        public WorkstationCreditCardTerminal(ExternalDeviceViewModel deviceDescription, ViewModelContext context) : base(deviceDescription, context)
        {
            // The base constructor has already stored Context and DeviceDescription by now; a
            // record of any other device type throws here, so no terminal object is returned for
            // it.
            if (deviceDescription.ExternalDeviceInterface.Type != ExternalDeviceType.CardTerminal)
            {
                throw new ArgumentException("Passed reference is not credit card terminal device");
            }
        }
        
        /// <summary>
        /// Reading this resolves the driver through the service locator, so each CanExecute check
        /// of the commands below performs a fresh lookup.
        /// </summary>
        public override bool IsAccessible => CreditCardDeviceClient != null;

        public ICreditCardProcessingDevice CreditCardDeviceClient
        {
            get
            {
                // The record's DeviceInterfaceName is the registration key, so two records naming
                // the same interface get whatever the container hands out for that key; nothing is
                // cached in this class.
                ICreditCardProcessingDevice result = ServiceLocator.Current.GetInstance<ICreditCardProcessingDevice>(DeviceDescription.ExternalDeviceInterface.DeviceInterfaceName);

                // The cast assumes the driver also implements IQuircoDeviceV2; an uninitialized
                // driver receives ConfigurationXml here before the caller ever sees it.
                if (result != null && !((IQuircoDeviceV2)result).IsInitialized)
                {
                    ((IQuircoDevice)result).Initialize(DeviceDescription.ConfigurationXml);
                }

                return result;
            }
        }



        /// <summary>
        /// The same key that CreditCardDeviceClient uses to look up the driver.
        /// </summary>
        public string InterfaceName => DeviceDescription.ExternalDeviceInterface.DeviceInterfaceName;

        #region UI Commands

        public NamedCommand CmdTestPinpad
        {
            get
            {
                // Built once and then reused, so every binding shares one command instance and its
                // CanExecute state.
                if (_cmdTestPinpad == null)
                {
                    _cmdTestPinpad = new NamedCommand("Test pin pad".Loc(), new DelegateCommand(CmdTestPinpadExecute, CmdTestPinpadCanExecute));
                }
                return _cmdTestPinpad;
            }
        }

        private bool CmdTestPinpadCanExecute()
        {
            return IsAccessible;
        }

        private void CmdTestPinpadExecute()
        {
            // The PIN pad status text is shown to the user through DeviceMessage; nothing is
            // printed for this test.
            PinPadTestResult result = TestPinPad();
            DeviceMessage = result.StatusString;
        }

        public NamedCommand CmdGetShiftStatistics
        {
            get
            {
                if (_cmdGetShiftStatistics == null)
                {
                    // Both statistics commands run the same method and differ only in the
                    // fullReport flag: false here, true for the full report below. Both are
                    // enabled only while IsAccessible is true.
                    _cmdGetShiftStatistics = new NamedCommand("Распечатать сводный чек", new DelegateCommand(() => { CmdGetShiftStatisticsExecute(false); }, () => IsAccessible)).WithToolTip("Печатает краткий отчёт за текущую смену");
                }
                return _cmdGetShiftStatistics;
            }
        }

        public NamedCommand CmdGetShiftStatisticsFull
        {
            get
            {
                if (_cmdGetShiftStatisticsFull == null)
                {
                    _cmdGetShiftStatisticsFull = new NamedCommand("Распечатать контрольную ленту", new DelegateCommand(() => { CmdGetShiftStatisticsExecute(true); }, () => IsAccessible)).WithToolTip("Печатает полный отчёт за текущую смену");
                }
                return _cmdGetShiftStatisticsFull;
            }
        }

        public NamedCommand CmdCloseDay
        {
            get
            {
                if (_cmdCloseDay == null)
                {
                    // Marked with CommandKind.Dangerous; the actual closing is further guarded by
                    // the confirmation dialog in CmdCloseDayExecute.
                    _cmdCloseDay = new NamedCommand("Close date".Loc(), new DelegateCommand(CmdCloseDayExecute, CmdCloseDayCanExecute)).WithKind(CommandKind.Dangerous);
                }
                return _cmdCloseDay;
            }
        }

        private bool CmdCloseDayCanExecute()
        {
            return IsAccessible;
        }

        /// <summary>
        /// Shares its result handling with CmdCloseDayExecute: the status goes to DeviceMessage
        /// first, and receipts are printed afterwards, so the message stays visible even if
        /// printing fails.
        /// </summary>
        private void CmdGetShiftStatisticsExecute(bool fullReport)
        {
            ShiftStatistics result = CreditCardDeviceClient.GetShiftStatistics(fullReport);
            // On success a null Message becomes an empty string. On failure the prefix is joined
            // with the code and text, so ErrorCode 5 with Message "Timeout" yields the prefix, a
            // space, then "5 - Timeout".
            DeviceMessage = result.IsSuccess 
                ? result.Message ?? "" 
                : "Ошибка " + result.ErrorCode + " - " + result.Message;

            PrintCloseDayCheck(result);
        }

        private void CmdCloseDayExecute()
        {
            ConfirmDialogViewModel model = new ConfirmDialogViewModel("Close date".Loc(), "The current shift will be closed, continue?".Loc(), "Close the shift".Loc(), "CmdCancel".Loc());
            // ShowDialog returns a nullable bool, so a closed dialog (null) and a cancel (false)
            // are both treated as no.
            var dialogResult = Context.ModalDialogService.ShowDialog(model);
            
            if (dialogResult == true)
            {
                // The day is closed on the driver only after an explicit confirmation.
                ShiftStatistics result = CreditCardDeviceClient.CloseDay();
                DeviceMessage = result.IsSuccess
                    ? result.Message ?? ""
                    : "Ошибка " + result.ErrorCode + " - " + result.Message;

                PrintCloseDayCheck(result);
            }
        }

        private void PrintCloseDayCheck(ShiftStatistics result)
        {
            // Nothing is printed when the terminal returned no receipt texts; this covers both
            // null and empty lists.
            if (result.Checks == null || !result.Checks.Any())
            {
                return;
            }
            
            try
            {
                // A printer is looked up for each call, not kept between calls.
                WorkstationFiscalPrinter printer = Context.CurrentWorkstation.SelectFiscalPrinter();
                
                if (printer != null)
                {
                    // Each receipt text is printed as a separate job, in the order the terminal
                    // returned them.
                    foreach (string print in result.Checks)
                    {
                        printer.PrintText(print);
                    }
                }
                else
                {
                    // A missing printer is reported as an Error notification, and the receipts are
                    // not printed anywhere else.
                    Context.NotificationsManager.Show(NotificationLevel.Error, "Fiscal printer didn't found".Loc(),
                        string.Format("Fiscal printer didn't found, check printing is impossible".Loc()));
                }
            }
            catch (Exception e)
            {
                // Printing failures are logged and shown as a Critical notification with the full
                // exception text, then swallowed, so the command itself never throws from
                // printing.
                Log.Error(e);
                Context.NotificationsManager.Show(NotificationLevel.Critical, "AuthorizeCreditCardOperationPrintError".Loc(), 
                    $"{"AuthorizeCreditCardOperationPrintError".Loc()}: \n{e}");
            }
        }
        
        protected override void InitializeCommands(ObservableCollection<ICommand> commands)
        {
            // The order of these Add calls sets the order in which the base class's Commands
            // collection lists the buttons.
            commands.Add(CmdTestPinpad);
            commands.Add(CmdGetShiftStatistics);
            commands.Add(CmdGetShiftStatisticsFull);
            commands.Add(CmdCloseDay);
        }

        #endregion
        
        #region Implementation of IStartStopModule

        /// <summary>
        /// Start and Stop cast the resolved driver to IStartStopModule, so the driver registered
        /// under this name must implement it.
        /// </summary>
        public void Start()
        {
            ((IStartStopModule)CreditCardDeviceClient).Start();
        }

        public void Stop()
        {
            ((IStartStopModule)CreditCardDeviceClient).Stop();
        }

        #endregion
        
        #region Implementation of ICreditCardProcessingDevice

        public PinPadTestResult TestPinPad()
        {
            // Reading IsInitialized resolves the driver, and the CreditCardDeviceClient getter
            // already initializes it if needed, so the test runs on an initialized driver.
            if (!IsInitialized) Initialize(DeviceDescription.ConfigurationXml);
            return CreditCardDeviceClient.TestPinPad();
        }

        public CardAuthorizationResult AuthorizePayment(CardAuthorizationRequest request)
        {
            // This and the following members are plain pass-throughs; each one resolves the driver
            // anew and returns its result unchanged.
            return CreditCardDeviceClient.AuthorizePayment(request);
        }

        public CardAuthorizationResult AuthorizeRefund(CardAuthorizationRequest request)
        {
            return CreditCardDeviceClient.AuthorizeRefund(request);
        }

        public CardAuthorizationResult PreauthorizeCard(CardAuthorizationRequest request)
        {
            return CreditCardDeviceClient.PreauthorizeCard(request);
        }

        public CardAuthorizationResult ConsumePreauthorization(CardAuthorizationRequest request)
        {
            return CreditCardDeviceClient.ConsumePreauthorization(request);
        }

        public ShiftStatistics CloseDay()
        {
            return CreditCardDeviceClient.CloseDay();
        }

        public ShiftStatistics GetShiftStatistics(bool fullReport)
        {
            return CreditCardDeviceClient.GetShiftStatistics(fullReport);
        }

        public CardAuthorizationResult SuspendTransaction(CardAuthorizationResult cardOperation)
        {
            // The suspend, commit and rollback calls take a result from an earlier authorization
            // and hand it back to the same named driver.
            return CreditCardDeviceClient.SuspendTransaction(cardOperation);
        }

        public CardAuthorizationResult CommitTransaction(CardAuthorizationResult cardOperation)
        {
            return CreditCardDeviceClient.CommitTransaction(cardOperation);
        }

        public CardAuthorizationResult RollbackTransaction(CardAuthorizationResult cardOperation)
        {
            return CreditCardDeviceClient.RollbackTransaction(cardOperation);
        }

        public void AbortCurrentTransaction()
        {
            CreditCardDeviceClient.AbortCurrentTransaction();
        }

        #endregion

        #region Implementation of IQuircoDevice

        public void Initialize(string configuration)
        {
            ((IQuircoDevice)CreditCardDeviceClient).Initialize(configuration);
        }

        /// <summary>
        /// Because the getter initializes an uninitialized driver before returning it, reading this
        /// normally reports the state after that automatic initialization.
        /// </summary>
        public bool IsInitialized => ((IQuircoDeviceV2)CreditCardDeviceClient).IsInitialized;

        #endregion
    }
}
