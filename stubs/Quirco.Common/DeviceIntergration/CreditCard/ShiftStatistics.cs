// Stand-in for the Quirco device integration library: a terminal's shift report or day close.
namespace Quirco.Common.DeviceIntergration.CreditCard
{
    public class ShiftStatistics
    {
        public bool IsSuccess { get; set; }

        public string ErrorCode { get; set; }

        public string Message { get; set; }

        public string[] Checks { get; set; }
    }
}
