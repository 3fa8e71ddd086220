/*
 * Represents one child category in a booking stay control. Its name, sort order and visibility are
 * fixed, and its count can change. Each real change of Count raises a notification and then calls
 * the owner's callback, while ResetCount lets the owner push its own value back in without that
 * callback firing.
 */
using System.Windows;

namespace Torvitro.HMS.Desktop.Common.Booking.BookingStay.Controls
{
    public class ChildClassViewModel : Quirco.Common.Mvvm.ViewModels.ViewModel
    {
        private readonly string _name;
        private readonly float _sortOrder;
        private readonly bool _isVisible;
        private readonly System.Action _countAction;

        private int _count;

        public ChildClassViewModel(string name, float sortOrder, bool isVisible, int count, System.Action countAction)
        {
            _name = name;
            _sortOrder = sortOrder;
            _isVisible = isVisible;
            _countAction = countAction;
            _count = count;
        }

        public string Name => _name;

        public float SortOrder => _sortOrder;

        public bool IsVisible => _isVisible;

        public int Count
        {
            get => _count;
            set
            {
                if (_count == value) return;
                _count = value;
                OnPropertyChanged(nameof(Count));
                _countAction?.Invoke();
            }
        }

        /// <summary>
        /// Takes the count the owner already holds, without running the callback.
        /// </summary>
        public void ResetCount(int count)
        {
            // Unlike the setter, this assigns and notifies even when the value is unchanged.
            _count = count;
            OnPropertyChanged(nameof(Count));
        }
    }
}
