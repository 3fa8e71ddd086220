// Stand-in for the Quirco device integration library: the card a reader has read.
using System;

namespace Quirco.Common.DeviceIntergration.HidScards
{
    public class CardReadEventArgs : EventArgs
    {
        public CardReadEventArgs(byte[] cardUid)
        {
            CardUid = cardUid;
        }

        public byte[] CardUid { get; }
    }
}
