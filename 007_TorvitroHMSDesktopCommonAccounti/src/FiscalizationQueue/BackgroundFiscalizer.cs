/*
 * Runs a background loop that pulls queued fiscalization jobs for the current property and
 * workstation from the fiscalization service and prints a fiscal check for each one on a
 * workstation fiscal printer. It starts once all modules have loaded, and only when the
 * workstation has fiscal devices. Server events for this workstation and a restart through
 * IsRunning set a flag, and that flag makes the next pass of the loop reload the queue. Each job
 * is marked as processing, printed, and then reported back to the service as a success or an
 * error. Start and Stop toggle IsRunning and cancel the worker task or chain a new one onto the
 * previous one, so a restarted worker runs only after the old one ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Logging;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Folio.Helpers;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Events;
using Prism.Events;
using Quirco.Common.DeviceIntergration;
using Quirco.Common.DeviceIntergration.Fiscals;
using Quirco.Common.Events;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.Notifications;

namespace Torvitro.HMS.Desktop.Common.Accounting.FiscalizationQueue
{
    public class BackgroundFiscalizer : ViewModel
    {
        protected static ILog Log = LogManager.GetLogger<BackgroundFiscalizer>();

        private readonly ViewModelContext _context;
        private readonly IFolioServiceAsync _folioService;
        private readonly IFiscalizationService _fiscalizationService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IBookingServiceAsync _bookingService;
        private readonly BackgroundFiscalizerHelper _backgroundFiscalizerHelper;

        /// <summary>
        /// Replaced on each restart. Each worker keeps the token it was given, so cancelling the
        /// current source affects only the latest worker.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private Task _worker;
        private bool _isRunning;
        /// <summary>
        /// Written by the server event handler and the IsRunning setter, and read and cleared by
        /// the worker. When true, the next pass reloads the queue from the service instead of using
        /// the in-memory copy.
        /// </summary>
        private bool _queueHasUpdates;

        /// <summary>
        /// Local copy of the last loaded job list. It is null until the first successful load, and
        /// that null also forces a load on the first pass.
        /// </summary>
        private Queue<Entities.FiscalizationQueue> _queue;

        public bool IsEnabled { get; private set; }

        public BackgroundFiscalizer(ViewModelContext context, IEventAggregator eventAggregator, IFolioServiceAsync folioService, IFiscalizationService fiscalizationService, IBookingServiceAsync bookingService)
        {
            _context = context;
            _folioService = folioService;
            _fiscalizationService = fiscalizationService;
            _eventAggregator = eventAggregator;
            _bookingService = bookingService;
            _backgroundFiscalizerHelper = new BackgroundFiscalizerHelper();

            // Startup waits until every module has loaded, and the handler runs on the UI thread.
            eventAggregator.GetEvent<AllModulesLoadedEvent>().Subscribe(p =>
            {
                StartBackgroundFiscalizer();
            }, Prism.Events.ThreadOption.UIThread);
        }

        private void StartBackgroundFiscalizer()
        {
            // Without fiscal devices nothing is subscribed and no worker is created, so IsEnabled
            // stays false.
            if (_context.CurrentWorkstation.HasFiscalDevices)
            {
                Log.Info("Запускается сервис фоновой фискализации...");

                _eventAggregator.GetEvent<ServerEvent<FiscalizationQueueChangedEvent>>().Subscribe(QueueChanged);

                // Start runs before the token source exists, so its restart branch is skipped. It
                // only sets IsRunning, which also flags the first load.
                Start();

                _cancellationTokenSource = new CancellationTokenSource();
                // The same token goes to Task.Run, so cancelling before the task starts keeps the
                // worker from running at all.
                _worker = Task.Run(() => Worker(_cancellationTokenSource.Token), _cancellationTokenSource.Token);

                IsEnabled = true;
                _context.NotificationsManager.Show(NotificationLevel.Success, "Фоновая фискализация", "Служба фоновой фискализации запущена и ожидает заданий");
            }
            else
            {
                Log.Warn("На рабочей станции не настроены фискальные принтеры, фоновая фискализация отключена");
                IsEnabled = false;
            }
        }

        private void QueueChanged(FiscalizationQueueChangedEvent obj)
        {
            // Events list every affected workstation, and a workstation without an id is compared
            // as 0. Only the flag is set here; the worker acts on it at its next pass.
            if (obj.WorkstationIds.Contains(_context.CurrentWorkstation.WorkstationId.GetValueOrDefault()))
            {
                Log.Info("Получено событие об обновлении очереди заданий на фискализацию для рабочих станций " + string.Join(",", obj.WorkstationIds));
                _queueHasUpdates = true;
            }
        }

        public bool IsRunning
        {
            get { return _isRunning; }
            set
            {
                if (_isRunning == value) return;
                _isRunning = value;

                // Turning the fiscalizer back on forces a fresh load, because jobs may have
                // changed on the server while it was stopped.
                if (_isRunning)
                {
                    _queueHasUpdates = true;
                }

                OnPropertyChanged(nameof(IsRunning));
            }
        }

        public event EventHandler QueueFiscalized;

        public void Start()
        {
            Log.Info("Запуск фонового фискализатора");
            IsRunning = true;

            // The source is cancelled only after Stop. Without this branch, a restart after Stop
            // would leave no worker polling, because the old loop has already exited.
            if (_cancellationTokenSource != null && _cancellationTokenSource.IsCancellationRequested)
            {
                // A stopped worker can still be draining its queue; the new one starts after it ends.
                var cancellationTokenSource = new CancellationTokenSource();
                _cancellationTokenSource = cancellationTokenSource;
                // ContinueWith runs however the previous worker ended, including cancellation
                // thrown out of Task.Delay. Unwrap makes _worker track the new asynchronous worker
                // itself rather than the wrapping task.
                _worker = _worker.ContinueWith(_ => Worker(cancellationTokenSource.Token), TaskScheduler.Default).Unwrap();
            }
        }

        public void Stop()
        {
            Log.Info("Остановка фонового фискализатора");
            // Cancelling ends the loop at its next condition check or interrupts the five-second
            // delay.
            _cancellationTokenSource.Cancel();
            IsRunning = false;
        }

        /// <summary>
        /// Null until the first load. The worker raises a change notification for it after each
        /// load and after each dequeue.
        /// </summary>
        public int? QueueSize => _queue?.Count;

        public async Task Worker(CancellationToken token)
        {
            // Each pass reloads the queue if flagged, drains it, and sleeps five seconds only when
            // nothing was taken. After a batch, the loop therefore checks for more work at once.
            while (!token.IsCancellationRequested)
            {
                var itemsDequeued = false;

                // While IsRunning is false, the loop only waits in five-second steps and does not
                // call the service.
                if (IsRunning)
                {
                    if (_queueHasUpdates || _queue == null)
                    {
                        Log.Info("Получено событие обновления очереди, загружаются свежие данные");

                        // Cleared before the call, so an event that arrives during the load still
                        // triggers another reload.
                        _queueHasUpdates = false;

                        try
                        {
                            var response = _fiscalizationService.GetQueueItems(new FiscalizationQueueFilter
                            {
                                PropertyId = _context.CurrentProperty.Id,
                                WorkstationId = _context.CurrentWorkstation.WorkstationId,
                                Statuses = new[] { FiscalizationQueueStatus.Queued }
                            });

                            // проверка, что в очереди едут старые документы (старше 5 дней): происходит перепечатка чеков
                            if (response.QueueItems.Any(q => (DateTime.Now - q.CreatedDate).TotalDays >= 5))
                            {
                                // A job created exactly five days ago gives TotalDays of 5.0 and
                                // already trips this check. Stop cancels the token and break ends
                                // this worker, so only an explicit Start resumes processing, and
                                // that Start reloads the queue through the IsRunning setter.
                                Stop();
                                _context.NotificationsManager.Show(NotificationLevel.Error, "Ошибка фоновой фискализации", "В очереди на фискализацию обнаружены задания старше 5 дней. Во избежание ошибочной печати чеков, работа фоновой фискализации остановлена. Обратитесь к системному администратору или в службу поддержки");
                                break;
                            }

                            // Jobs are processed in the order the service returned them.
                            _queue = new Queue<Entities.FiscalizationQueue>(response.QueueItems);
                            OnPropertyChanged(nameof(QueueSize));

                            Log.Warn($"Получено {_queue.Count} заданий на фоновую фискализацию, начинается обработка...");
                        }
                        catch (Exception ex)
                        {
                            Log.Error("Не удалось загрузить очередь заданий на фискализацию", ex);
                            // A failed load is retried on the next pass, after the five-second
                            // delay, because nothing was dequeued.
                            _queueHasUpdates = true;
                        }
                    }

                    if (_queue != null && _queue.Any())
                    {
                        var fiscalized = 0;

                        // This inner loop does not check the token or IsRunning, so it runs until
                        // the queue is empty or a job fails.
                        while (_queue.Any())
                        {
                            itemsDequeued = true;

                            var task = _queue.Dequeue();
                            OnPropertyChanged(nameof(QueueSize));

                            // The first printer's id, or 0 when there is none, stays in the
                            // request only if the job fails before a printer is chosen. The chosen
                            // printer's id overwrites it below.
                            var request = new FiscalizationRequest {
                                QueueItemId = task.Id,
                                FiscalPrinterId = _context.CurrentWorkstation.FiscalPrinters.FirstOrDefault()?.Id ?? 0 // Просто для инфы
                            };

                            try
                            {
                                // The folio is reloaded for each job. First throws if the
                                // transaction is not in it, which sends the job to the error
                                // branch.
                                var folio = _folioService.GetFolioById(task.Transaction.FolioPocket.FolioId, true);
                                var t = folio.AllTransactions(true).First(t1 => t1.Id == task.TransactionId);

                                // The state is read from the freshly loaded folio, so a
                                // transaction that is already fiscalized is not printed again.
                                if (t.PostFiscalState == FiscalState.Unfiscalized)
                                {
                                    var workstationFiscalPrinter = _context.CurrentWorkstation.SelectFiscalPrinter(folio, task.Transaction.TransactionCodeId);

                                    if (workstationFiscalPrinter == null)
                                    {
                                        throw new ApplicationException("Нет доступного принтера, не производим фискализацию");
                                    }

                                    request.FiscalPrinterId = workstationFiscalPrinter.Id;
                                    request.BusinessUnitId = workstationFiscalPrinter.DeviceDescription?.BusinessUnitId;

                                    // StartProcessing returns the updated job. The folio and
                                    // transaction it carries replace the ones loaded above for
                                    // building the check.
                                    task = _fiscalizationService.StartProcessing(request);

                                    folio = task.Transaction.FolioPocket.Folio;
                                    t = task.Transaction;

                                    var fiscalPrinter = workstationFiscalPrinter.CreateFiscalPrinterRequest();
                                    fiscalPrinter.OperationType = FiscalDeviceOperationType.PrintFiscalCheck;

                                    var smallFolioViewModel = new SmallFolioViewModel(folio, _context);
                                    // Only a setting of exactly true selects the grouping factory;
                                    // false or null selects the regular one.
                                    var fiscalRequestFactory = _context.CurrentProperty.PropertyConfiguration.FolioSettings.FiscalizeAllAsSingleItem == true
                                        ? new GroupingFiscalRequestFactory(_context.Dictionaries, _context.SecurityContext.CurrentPrincipal, smallFolioViewModel)
                                        : new FiscalRequestFactory(_context.Dictionaries, _context.SecurityContext.CurrentPrincipal, smallFolioViewModel);

                                    string emailOrPhone = null;
                                    bool? dontPrint = null;
                                    // Only folios of type Folio are matched to a reservation, by
                                    // GenericNo, and the first match is used. For other types, or
                                    // when no reservation is found, the contact stays null and
                                    // dontPrint stays null.
                                    if (folio.Type == HMS.Shared.FolioType.Folio)
                                    {
                                        var reservation = _bookingService.GetReservations(new BL.Contracts.Booking.BookingFilter
                                        {
                                            GenericNo = folio.GenericNo
                                        }).FirstOrDefault();

                                        if (reservation != null)
                                        {
                                            emailOrPhone = _backgroundFiscalizerHelper.GetEmailOrPhoneByPriority(reservation.MainGuestEmail, reservation.MainGuestPhone);
                                            dontPrint = _backgroundFiscalizerHelper.GetCheckDontPrint(emailOrPhone);
                                        }
                                    }
                                    
                                    fiscalRequestFactory.PrepareFiscalRequest(t, fiscalPrinter, emailOrPhone, dontPrint);

                                    // The printer response gives the terminal id, check number and
                                    // message, which the service records for the job.
                                    var response = workstationFiscalPrinter.DoFiscalPrinterRequest(fiscalPrinter);

                                    request.FiscalPrinterId = workstationFiscalPrinter.Id;
                                    request.DeviceSerialNo = response.TerminalId;
                                    request.FiscalDocumentNo = response.FiscalCheckNo;
                                    request.Message = response.Message;
                                }
                                else if (t.PostFiscalState == FiscalState.Fiscalized)
                                {
                                    Log.Info($"Уже была фискализирована транзакция Id: '{task.TransactionId}', пропускаем");
                                    request.Message = "Уже была фискализирована, пропускаем";
                                }
                                else
                                {
                                    throw new ApplicationException($"Неподдерживаемое состояние пост-фискализации: '{t.PostFiscalState}'");
                                }

                                // Reached both for printed transactions and for those already
                                // fiscalized, so skipped ones are also reported as successes and
                                // counted.
                                task = _fiscalizationService.FiscalizationSuccess(request);

                                fiscalized++;
                            }
                            catch (Exception ex)
                            {
                                // Reporting the error is guarded, so a second failure is only
                                // logged. The batch is then abandoned and the flag forces a
                                // reload, so the remaining jobs and any job the service keeps
                                // Queued are fetched again.
                                Log.Error($"Не удалось фискализировать транзакцию #{task.TransactionId}.", ex);
                                _context.NotificationsManager.Show(NotificationLevel.Error, "Ошибка фоновой фискализации", $"Не удалось фискализировать транзакцию #{task.TransactionId}.", ex.Message);
                                request.Message = ex.Message;
                                try
                                {
                                    _fiscalizationService.FiscalizationError(request);
                                }
                                catch (Exception errorEx)
                                {
                                    Log.Error($"Не удалось передать ошибку фискализации транзакции #{task.TransactionId}.", errorEx);
                                }

                                _queueHasUpdates = true;

                                break;
                            }
                        }

                        // Skipped when Stop was called during the batch. The count includes
                        // transactions that were found already fiscalized.
                        if (IsRunning && fiscalized > 0)
                        {
                            _context.NotificationsManager.Show(NotificationLevel.Info, "Фоновая фискализация", "Фоновая фискализация завершена", $"Успешно фискализировано: {fiscalized}");
                            QueueFiscalized?.Invoke(this, EventArgs.Empty);
                        }
                    }
                }

                if (!itemsDequeued)
                {
                    await Task.Delay(5000, token);
                }
            }
        }
    }
}
