/*
 * Exposes a LogEntry entity for display. Most properties write through to the model and notify
 * only on real changes; ClientIp and User are read-only.
 */
using System;
using Torvitro.HMS.BL.Contracts.Infrastructure;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.AdministrationModule.Support
{
    public class LogEntryViewModel: ViewModel<LogEntry>
    {
        public LogEntryViewModel(LogEntry model)
        {
            UpdateModel(model);
        }

        public DateTime Date
        {
            get { return Model.Date; }
            set
            {
                // DateTime equality compares ticks only. Two values with the same ticks but a
                // different Kind count as equal, so no notification is raised.
                if (Model.Date == value) return;
                Model.Date = value;
                OnPropertyChanged("Date");
            }
        }

        public string Logger
        {
            get { return Model.Logger; }
            set
            {
                if (Model.Logger == value) return;
                Model.Logger = value;
                OnPropertyChanged("Logger");
            }
        }

        public string Level
        {
            get { return Model.Level; }
            set
            {
                if (Model.Level == value) return;
                Model.Level = value;
                OnPropertyChanged("Level");
            }
        }

        /// <summary>
        /// There is no setter, so binding can only read the client address from the model.
        /// </summary>
        public string ClientIp
        {
            get { return Model.ClientIp; }
        }

        public string User
        {
            get { return Model.User; }
        }

        public string Message
        {
            get { return Model.Message; }
            set
            {
                if (Model.Message == value) return;
                Model.Message = value;
                OnPropertyChanged("Message");
            }
        }

        public string Error
        {
            get { return Model.Error; }
            set
            {
                if (Model.Error == value) return;
                Model.Error = value;
                OnPropertyChanged("Error");
            }
        }
    }
}
