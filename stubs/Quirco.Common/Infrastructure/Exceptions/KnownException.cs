// Stand-in for the Quirco framework (Quirco.Common): an error the user is meant to read.
using System;
using Quirco.Common.Infrastructure.Faults;

namespace Quirco.Common.Infrastructure.Exceptions
{
    public class KnownException : Exception
    {
        public KnownException(string title, string message, KnownFaultType faultKind = KnownFaultType.Error)
            : base(message)
        {
            Title = title;
            FaultKind = faultKind;
        }

        public string Title { get; }

        public KnownFaultType FaultKind { get; }
    }
}
