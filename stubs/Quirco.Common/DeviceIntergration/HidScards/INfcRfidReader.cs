// Stand-in for the Quirco device integration library: an NFC/RFID card reader that reports the
// cards put on it while it listens.
using System;

namespace Quirco.Common.DeviceIntergration.HidScards
{
    public interface INfcRfidReader : IQuircoDevice
    {
        bool IsInitialized { get; }

        event EventHandler<CardReadEventArgs> OnCardInserted;

        void StartListening();

        void EndListening();
    }
}
