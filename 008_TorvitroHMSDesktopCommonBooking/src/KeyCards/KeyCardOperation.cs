/*
 * Drives a single key-card read or write as a small state machine for the UI. CreateKeyAsync or
 * ReadKeyAsync records what to do and moves to WaitCard, which enables CmdCardWait; neither starts
 * any work itself. When the user confirms the card is in the reader, the command moves to Writing
 * and hands CreateKey or ReadKey to the context's task manager. The task manager's success or
 * failure callback then sets Success or Error and publishes this instance through
 * KeyCardDeviceEvent. StateString carries the user-facing progress or error text throughout.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

using Common.Logging;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;

using Prism.Commands;
using Prism.Events;

using Quirco.Common.DeviceIntergration.KeyCard;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Infrastructure.Security;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;

using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.Common.Booking.KeyCards
{
    public class KeyCardOperation : ViewModel<Int64>
    {
        private KeyCardOperationType _operationType;

        protected static ILog Log = LogManager.GetLogger(typeof(KeyCardOperation));
        private readonly EventAggregator _eventAggregator;
        private readonly IKeyCardDevice _device;
        private readonly ViewModelContext _context;
        private KeyCardOperationState _state;
        private string _statusString;
        private NamedCommand _cmdCardWait;
        private KeyCardInfo _keyCard;
        private CardCreationMode _creationMode;

        public KeyCardOperationType OperationType
        {
            get { return _operationType; }
            private set
            {
                _operationType = value;
                OnPropertyChanged();
            }
        }

        public KeyCardInfo KeyCardInfo => _keyCard;

        [AffectedByProperties(nameof(OperationName))]
        public string OperationName
        {
            get
            {
                // OperationType starts at its enum default, WriteCard, so before any call this
                // reads as the card-creation text.
                switch (OperationType)
                {
                    case KeyCardOperationType.WriteCard:
                        return Loc("Creating a card");
                    case KeyCardOperationType.ReadCard:
                        return Loc("Card reading");
                    default:
                        return string.Empty;
                }
            }
        }

        [AffectedByProperties(nameof(State))]
        public string StateString
        {
            get { return _statusString; }
            set
            {
                _statusString = value;
                OnPropertyChanged();
            }
        }

        public KeyCardOperationState State
        {
            get { return _state; }
            private set
            {
                _state = value;
                OnPropertyChanged();
            }
        }

        [AffectedByProperties(nameof(State))]
        public bool IsWaitingCard => State == KeyCardOperationState.WaitCard;

        /// <summary>
        /// Created lazily once and then reused, so RaiseCanExecuteChanged in WaitCardSync targets
        /// the same instance the UI is bound to.
        /// </summary>
        public NamedCommand CmdCardWait => _cmdCardWait ?? (_cmdCardWait =
                                               new NamedCommand(Loc("Ready"), new DelegateCommand(CmdCardReceivedExecute, CmdCardReceivedCanExecute)));

        private bool CmdCardReceivedCanExecute()
        {
            // Reads the field directly, so the command is enabled only from WaitCardSync until the
            // user's confirmation.
            return _state == KeyCardOperationState.WaitCard;
        }

        private void CmdCardReceivedExecute()
        {
            // Set before the task is queued, which moves out of WaitCard so CanExecute now returns
            // false; Writing is used for reads as well.
            State = KeyCardOperationState.Writing;

            switch (OperationType)
            {
                case KeyCardOperationType.WriteCard:
                    // The Task is created unstarted and passed, with its label, to the task
                    // manager together with the success and exception callbacks.
                    _context.TaskManager.Execute(new Operation(Loc("Key creating…"), new Task(CreateKey), true),
                        CardOperationSuccess, CardOperationException);
                    break;
                case KeyCardOperationType.ReadCard:
                    _context.TaskManager.Execute(new Operation(Loc("Key reading…"), new Task(ReadKey), true),
                        CardOperationSuccess, CardOperationException);
                    break;
                default:
                    throw new NotSupportedException("Unknown operation: " + OperationType);
            }
        }

        private void ReadKey()
        {
            // The read result replaces _keyCard, which KeyCardInfo exposes to subscribers once the
            // success event is published.
            _keyCard = _device.ReadCard();
            StateString = Loc("The card is successfully read");
        }

        /// <summary>
        /// Logs the exception, shows its message as StateString, sets Error and notifies
        /// subscribers just as success does, then returns true to the task manager.
        /// </summary>
        private bool CardOperationException(Exception arg)
        {
            Log.Error(arg);
            StateString = arg.Message;
            State = KeyCardOperationState.Error;

            _eventAggregator.GetEvent<KeyCardDeviceEvent>().Publish(this);

            return true;
        }

        private void CardOperationSuccess()
        {
            Log.Debug("Successful comletion of Key Card Operation");
            State = KeyCardOperationState.Success;
            _eventAggregator.GetEvent<KeyCardDeviceEvent>().Publish(this);
        }

        private void CreateKey()
        {
            // The cast throws InvalidCastException unless the current principal is a
            // QuircoPrincipal; the login is written with the card.
            _device.WriteCard(_keyCard, ((QuircoPrincipal)_context.SecurityContext.CurrentPrincipal).User.Login, _creationMode);
            StateString = Loc("Successfully");
        }

        public KeyCardOperation(EventAggregator eventAggregator, IKeyCardDevice device, ViewModelContext context)
        {
            _eventAggregator = eventAggregator;
            // Only the device is checked here; a null event aggregator or context fails later,
            // when an operation is queued or completes.
            _device = device ?? throw new ArgumentNullException(nameof(device));
            _context = context;
            _state = KeyCardOperationState.None;
        }

        public void CreateKeyAsync(KeyCardInfo keyCard, CardCreationMode creationMode)
        {
            OperationType = KeyCardOperationType.WriteCard;
            // Card data and creation mode are kept until the user confirms, and CreateKey then
            // consumes them.
            _keyCard = keyCard;
            _creationMode = creationMode;
            WaitCardSync();
        }

        public void ReadKeyAsync()
        {
            OperationType = KeyCardOperationType.ReadCard;
            WaitCardSync();
        }

        private void WaitCardSync()
        {
            State = KeyCardOperationState.WaitCard;
            StateString = Loc("Insert a card into a reader and click OK");
            // Needed because CanExecute depends on _state, which the command cannot observe on its
            // own.
            CmdCardWait.RaiseCanExecuteChanged();
        }

        public enum KeyCardOperationType
        {
            WriteCard,
            ReadCard,
        }
    }
}
