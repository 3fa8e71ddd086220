// Stand-in for the Quirco device integration library: a card terminal refused or failed an
// operation; ErrorCode is the terminal's code.
using System;

namespace Quirco.Common.DeviceIntergration.CreditCard
{
    public class CreditCardProcessingException : Exception
    {
        public CreditCardProcessingException(string errorCode, string message)
            : base(message)
        {
            ErrorCode = errorCode;
        }

        public string ErrorCode { get; }
    }
}
