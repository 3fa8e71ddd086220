// Stand-in for the Quirco launcher: the start screen that checks for a newer version and then
// lets the program go on (ApplicationUpdatedEvent).
using System;
using Prism.Events;
using Quirco.Common.Launcher.Events;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;

namespace Quirco.Common.Launcher
{
    public class AutoUpdaterViewModel : ViewModel
    {
        private readonly IAutoUpdater _autoUpdater;
        private readonly IEventAggregator _eventAggregator;
        private string _status;

        public AutoUpdaterViewModel(IAutoUpdater autoUpdater, IEventAggregator eventAggregator)
        {
            _autoUpdater = autoUpdater;
            _eventAggregator = eventAggregator;
        }

        public string Status
        {
            get { return _status; }
            private set
            {
                _status = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A failed check does not stop the program; the user is told and goes on.
        /// </summary>
        public void CheckForUpdates()
        {
            Status = "Checking for updates".Loc();
            string message = null;
            try
            {
                string latestVersion;
                if (_autoUpdater.IsUpdateAvailable(out latestVersion))
                    message = "New version ({0}) is available to download. Restart the program for update.".LocFormat(latestVersion);
            }
            catch (Exception ex)
            {
                message = "Update check failed".Loc() + ": " + ex.Message;
            }
            Status = message;
            _eventAggregator.GetEvent<ApplicationUpdatedEvent>().Publish(message);
        }
    }
}
