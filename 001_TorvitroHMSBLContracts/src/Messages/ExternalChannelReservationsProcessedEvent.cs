/*
 * Prism pub-sub event and its message, which carries an array of CrsNumbers strings; the
 * constructor stores the array reference without copying or null-checking it.
 */
using Prism.Events;

namespace Torvitro.HMS.BL.Contracts.Messages
{
    public class ExternalChannelReservationsProcessedEvent : PubSubEvent<ExternalChannelReservationsProcessedMessage> { }

    public class ExternalChannelReservationsProcessedMessage
    {
        public string[] CrsNumbers { get; }

        public ExternalChannelReservationsProcessedMessage(string[] crsNumbers)
        {
            CrsNumbers = crsNumbers;
        }
    }
}
