/*
 * Records one log entry: a success flag, a message, an optional item, and a timestamp taken from
 * the local clock when the entry is built.
 */
using System;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.PropertyModule.ServiceControl
{
    public class ServiceReleaseLogViewModel : ViewModel
    {
        public DateTime DateTime { get; private set; }
        public bool Success { get; private set; }
        public string Message { get; private set; }
        public ServiceControlItemViewModel Item { get; private set; }
        /// <summary>
        /// This is the only public setter, so it is filled after construction and stays zero until
        /// then.
        /// </summary>
        public long TransactionId { get; set; }

        public ServiceReleaseLogViewModel(bool success, string message, ServiceControlItemViewModel item = null)
        {
            this.DateTime = DateTime.Now;
            this.Success = success;
            this.Message = message;
            this.Item = item;
        }
    }
}
