/*
 * Dialog that lists the scanners a recognition device reports and, on Apply, makes the chosen one
 * the device's current scanner. Both the list and the initial selection are read from the device
 * lazily, on first access.
 */
using System.Collections.Generic;
using Quirco.Common.DeviceIntergration.DocumentRecognition;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.Configuration.Recognition
{
    public class ScannerSelectionDialogViewModel : BaseModalDialogViewModel<bool?>
    {
        private IRecognitionDevice _device;
        private List<KeyValuePair<int, string>> _availableScanners;
        private int? _selectedScanner;

        public List<KeyValuePair<int, string>> AvailableScanners
        {
            get
            {
                // The device is queried once; later reads return the cached list for the life of
                // the dialog.
                if (_availableScanners == null)
                {
                    _availableScanners = _device.GetScannersList();
                }

                return _availableScanners;
            }
        }

        public int SelectedScanner
        {
            get
            {
                // Until the user picks a scanner, the selection comes from the device's current
                // scanner, which is read once and kept.
                if (!_selectedScanner.HasValue)
                {
                    var id = _device.GetCurrentScanner();
                    _selectedScanner = id;
                    return id;
                }

                return _selectedScanner.Value;
            }
            set
            {
                _selectedScanner = value;
                OnPropertyChanged(nameof(SelectedScanner));
            }
        }

        public ScannerSelectionDialogViewModel(IRecognitionDevice device) : base(SimpleLocalizerMixin.Loc("Select scanner"))
        {
            _device = device;
            WithButton(SimpleLocalizerMixin.Loc("Apply"), true, CommandKind.Primary, false, true);
            WithButton(SimpleLocalizerMixin.Loc("CmdCancel"), false, CommandKind.Normal, false, false);
        }

        protected override void CmdCloseDialogExecute(bool? result)
        {
            // Only a true result (the Apply button) passes the selection to the device, with an
            // empty string as the second argument. Cancel leaves the device unchanged.
            if (result == true)
            {
                _device.SetScanner(SelectedScanner, string.Empty);
            }

            base.CmdCloseDialogExecute(result);
        }
    }
}
