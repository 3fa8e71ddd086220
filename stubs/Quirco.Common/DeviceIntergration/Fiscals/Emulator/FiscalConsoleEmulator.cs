// Stand-in for the Quirco device integration library: fiscal printer emulator that writes every
// request to the log and keeps the cash box sum.
using Common.Logging;
using Quirco.Common.DeviceIntergration.Common;

namespace Quirco.Common.DeviceIntergration.Fiscals.Emulator
{
    public class FiscalConsoleEmulator : IFiscalDeviceInterface, ICanInitialize
    {
        private static readonly ILog Log = LogManager.GetLogger<FiscalConsoleEmulator>();
        private decimal _cashboxAmount;
        private bool _shiftOpen;

        public void Initialize(string configuration)
        {
        }

        public IFiscalPrinterRequest CreateFiscalPrinterRequest()
        {
            return new FiscalPrinterRequest();
        }

        public FiscalDeviceStatus GetStatus(int deviceId)
        {
            return new FiscalDeviceStatus
            {
                Items = new[]
                {
                    new FiscalDeviceStatusItem("Shift", _shiftOpen ? "Open" : "Closed", ItemStatus.Ok),
                    new FiscalDeviceStatusItem("Cash", _cashboxAmount.ToString("0.00"), ItemStatus.Ok)
                }
            };
        }

        public IFiscalPrinterResponse DoFiscalPrinterRequest(IFiscalPrinterRequest request)
        {
            Log.Info($"Fiscal emulator #{request.DeviceId} ({request.ClerkName}): {request.OperationType} {request.Amount} {request.RawCheck}");
            switch (request.OperationType)
            {
                case FiscalDeviceOperationType.OpenShift:
                    _shiftOpen = true;
                    break;
                case FiscalDeviceOperationType.ZReport:
                    _shiftOpen = false;
                    break;
                case FiscalDeviceOperationType.PutCash:
                case FiscalDeviceOperationType.Payment:
                case FiscalDeviceOperationType.SALE:
                    _cashboxAmount += request.Amount;
                    break;
                case FiscalDeviceOperationType.TakeCash:
                case FiscalDeviceOperationType.Refund:
                    _cashboxAmount -= request.Amount;
                    break;
            }
            return new FiscalPrinterResponse { Message = request.OperationType + ": OK", Amount = _cashboxAmount };
        }
    }
}
