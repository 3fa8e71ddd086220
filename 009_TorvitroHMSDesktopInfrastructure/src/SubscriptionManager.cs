/*
 * Watches the notification server by pinging it on a System.Timers.Timer and compares the returned
 * session id with the last one it saw. A changed id counts as a server restart, which shows an
 * "online" notice with any available update and re-subscribes to server events. A communication
 * failure or timeout counts as an outage, which shows an "offline" warning. Each notice is posted
 * once per episode through the WPF dispatcher, and a later successful ping re-arms it. The timer
 * fires on pool threads, so all of this state is read and written inside one lock. Tracking runs
 * only between StartTrackServer and StopTrackServer.
 */
using System;
using System.ServiceModel;
using System.Windows;
using System.Windows.Threading;
using Torvitro.HMS.BL.Clients;
using Prism.Events;
using Quirco.Common.Infrastructure.Configuration;
using Quirco.Common.Launcher;
using Quirco.Common.Mvvm.Notifications;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure
{
    /// <summary>
    /// Класс, ответсвенный за регистрацию для получения событий сервера на стороне клиента
    /// </summary>
    public class SubscriptionManager : ISubscriptionManager
    {
        private System.Timers.Timer _timer;
        private readonly NotificationServiceClient _notificationService;
        private string _sessionId;
        private readonly NotificationsManager _notificationsManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly IAutoUpdater _autoUpdate;
        private bool _isServiceRestarted;
        private bool _isServiceStopped;
        /// <summary>
        /// Stops the same restart or outage notice from being repeated on every tick. It is cleared
        /// by a successful ping that is not the first.
        /// </summary>
        private bool _isServiceStoppedOrRestartedMessageShown;
        private readonly object _locker = new object();

        public SubscriptionManager(
            NotificationServiceClient notificationService, 
            NotificationsManager notificationsManager,
            IEventAggregator eventAggregator, 
            IAutoUpdater autoUpdate)
        {
            _notificationService = notificationService;
            _notificationsManager = notificationsManager;
            _eventAggregator = eventAggregator;
            _autoUpdate = autoUpdate;

            // The interval is in seconds, 20 by default, so 20 becomes 20000 ms. The timer is
            // created stopped, and it repeats because AutoReset defaults to true.
            int interval = ConfigurationManager.Get("Core:PingInterval", 20);
            _timer = new System.Timers.Timer();
            _timer.Elapsed += _timer_Tick;
            _timer.Interval = interval * 1000;
        }

        void _timer_Tick(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Holding the lock makes overlapping ticks run one after another, so the flags and
            // session id stay consistent.
            lock (_locker)
            {
                try
                {
                    var currentSessionId = _notificationService.Ping();
                    // 1. Нормальный сценарий. Клиент и сервер общашится раз в интервал времени
                    if (String.IsNullOrEmpty(_sessionId))
                    {
                        _sessionId = currentSessionId;
                    }
                    else
                    {
                        // A different session id from the same server means the service was
                        // restarted since the previous ping.
                        if (_sessionId != currentSessionId)
                        {
                            _sessionId = currentSessionId;
                            // Мы рестартовали сервер
                            _isServiceRestarted = true;
                        }
                        else
                        {
                            _isServiceRestarted = false;
                        }

                        // Any successful ping after the first clears the outage state and re-arms
                        // the notice, so the next outage or restart is announced again.
                        _isServiceStopped = false;
                        _isServiceStoppedOrRestartedMessageShown = false;
                    }
                }
                catch (CommunicationException)
                {
                    // Only communication failures and timeouts count as an outage; other exceptions
                    // leave the tick.
                    _isServiceStopped = true;
                }
                catch (TimeoutException)
                {
                    _isServiceStopped = true;
                }


                // While the restart flag is set, the method returns after this block, so the
                // offline warning is never checked on that tick.
                if (_isServiceRestarted)
                {
                    if (!_isServiceStoppedOrRestartedMessageShown)
                    {
                        // Stays empty when no update is found or both checks throw. Otherwise it
                        // is appended directly after the "restored" message text.
                        string updatedVersionString = String.Empty;
                        string latestVersion;

                        try
                        {
                            if (_autoUpdate.IsUpdateAvailable(out latestVersion))
                                updatedVersionString = SimpleLocalizerMixin.LocFormat("New version ({0}) is available to download. Restart Torvitro for update.", latestVersion);
                        }
                        catch
                        {
                            // The update check is retried once on failure; if the retry fails too,
                            // the notice is shown without version information.
                            try
                            {
                                if (_autoUpdate.IsUpdateAvailable(out latestVersion))
                                    updatedVersionString = SimpleLocalizerMixin.LocFormat("New version ({0}) is available to download. Restart Torvitro for update.", latestVersion);
                            }
                            catch
                            {
                            }
                        }
                       
                        // Уведомление выводим в главном потоке
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                                                       _notificationsManager.Show(NotificationLevel.Success,
                                                                                                  String.Format("{0}: {1}", SimpleLocalizerMixin.Loc("Server is online"), DateTime.Now),
                                                                                                  SimpleLocalizerMixin.Loc("The connection with server is restored") + updatedVersionString,
                                                                                                  null,
                                                                                                  true)));

                        _isServiceStoppedOrRestartedMessageShown = true;
                    }

                    // Runs on every tick whose ping reported a changed id, even when the notice
                    // was already shown, so the subscriptions match the new server session.
                    _notificationService.ReSubscribeToEvents();
                    return;
                }
                // Не отвечает
                if (_isServiceStopped && !_isServiceStoppedOrRestartedMessageShown)
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                                                   _notificationsManager.Show(NotificationLevel.Warn,
                                                                                              String.Format("{0}: {1}", SimpleLocalizerMixin.Loc("The server is offline"), DateTime.Now),
                                                                                              SimpleLocalizerMixin.Loc("The connection with server was lost. As soon as it will be restored, you will be able to continue working"))));
                    _isServiceStoppedOrRestartedMessageShown = true;
                }
            }
        }

        public void StartTrackServer()
        {
            // Start and Stop only toggle the timer, so tracking can be resumed after it is
            // stopped.
            if (_timer != null)
                _timer.Start();
        }

        public void StopTrackServer()
        {
            if (_timer != null)
                _timer.Stop();
        }
    }
}
