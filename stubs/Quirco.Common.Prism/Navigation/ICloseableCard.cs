// Stand-in for the Quirco Prism extensions: a card as the navigation sees it, to take the card's
// view out of its region when the card closes.
using System;

namespace Quirco.Common.Prism.Navigation
{
    internal interface ICloseableCard
    {
        event EventHandler Closed;
    }
}
