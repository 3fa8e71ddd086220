/*
 * Exposes an external device operation record read-only for display. It copies plain fields from
 * the model and resolves the starting user and fiscal printer ids into view models through the
 * inherited dictionaries.
 */
using System;

using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio
{
    public class ExternalDeviceOperationViewModel : DictionariesAwareViewModel<ExternalDeviceOperation>
    {
        public ExternalDeviceOperationViewModel(DictionaryRegistry dictionaryRegistry, ExternalDeviceOperation model) : base(dictionaryRegistry)
        {
            this.UpdateModel(model);
        }

        public DateTime StartDateTime { get { return Model.StartDateTime; } }

        /// <summary>
        /// User and Printer are looked up on every read, so they follow whatever model UpdateModel
        /// last set.
        /// </summary>
        public UserViewModel User { get { return Dictionaries.User.Get(Model.StartedUserId); } }

        public FiscalPrinterViewModel Printer { get { return Dictionaries.FiscalPrinter.Get(Model.FiscalPrinterId); } }

        public string DeviceSerialNo { get { return Model.DeviceSerialNo; } }

        public string DocumentNo { get { return Model.DocumentNo; } }

        public string FiscalError { get { return Model.FiscalError; } }

        public string CustomerContact { get { return Model.CustomerContact; } }
    }
}
