using System;

namespace Torvitro.HMS.Desktop.BookingScheduler
{
    /// <summary>
    /// The new selection of the timeline; no value when the selection was cleared.
    /// </summary>
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(Selection? selection)
        {
            Selection = selection;
        }

        public Selection? Selection { get; }
    }
}
