// Stand-in for the Quirco device integration library: the fiscal printer could not be reached or
// refused the request.
using System;

namespace Quirco.Common.DeviceIntergration.Fiscals
{
    public class FiscalCommunicationException : Exception
    {
        public FiscalCommunicationException(Exception innerException, int errorCode, string message)
            : base(message, innerException)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; }
    }
}
